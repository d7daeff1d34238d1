/*
 * Declares AdaptType: None, FullScreen, and nine top/mid/bottom by left/center/right positions.
 */
using UnityEngine;

#region ENUM

public enum AdaptType
{
    None,
    FullScreen,
    TopLeft,
    TopCenter,
    TopRight,
    MidLeft,
    MidCenter,
    MidRight,
    BottomLeft,
    BottomCenter,
    BottomRight
}

#endregion
