namespace AnimationOrTween
{
    /// <summary>
    /// Tween's current direction.
    /// </summary>
    public enum Direction
    {
        /// <summary>
        /// Toggle is 0, so an unset Direction reads as Toggle.
        /// </summary>
        Reverse = -1,
        Toggle = 0,
        Forward = 1,
    }

    /// <summary>
    /// What should the tween do when its finished?
    /// </summary>
    public enum DisableCondition
    {
        /// <summary>
        /// Values equal Direction's: DisableAfterForward and Direction.Forward are both 1, and both
        /// Reverse members are -1.
        /// </summary>
        DisableAfterReverse = -1,
        DoNotDisable = 0,
        DisableAfterForward = 1,
    }

    public enum EnableCondition
    {
        DoNothing = 0,
        EnableThenPlay = 1,
        IgnoreDisabledState = 2,
    }

    /// <summary>
    /// Trigger condition used to determine when to play the tween.
    /// </summary>
    public enum Trigger
    {
        OnClick,
        OnHover,
        OnPress,
        OnHoverTrue,
        OnHoverFalse,
        OnPressTrue,
        OnPressFalse,
        OnActivate,
        OnActivateTrue,
        OnActivateFalse,
        OnDoubleClick,
        OnSelect,
        OnSelectTrue,
        OnSelectFalse,
    }
}
