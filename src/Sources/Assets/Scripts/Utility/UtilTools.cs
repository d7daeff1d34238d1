using UnityEngine;

/// <summary>
/// UI layout helpers.
/// </summary>
public static class UtilTools
{
    /// <summary>
    /// Moves down (along its parent's y) so that the top of its widgets sits offset below the bottom of up's widgets.
    /// </summary>
    public static void SetWidgetUpDown(Transform up, Transform down, float offset)
    {
        if (up == null || down == null)
        {
            return;
        }

        Bounds upBounds = NGUIMath.CalculateAbsoluteWidgetBounds(up);
        Bounds downBounds = NGUIMath.CalculateAbsoluteWidgetBounds(down);
        float upBottom = LocalY(down.parent, upBounds.center - upBounds.size / 2f);
        float downTop = LocalY(down.parent, downBounds.center + downBounds.size / 2f);

        Vector3 pos = down.localPosition;
        down.localPosition = new Vector3(pos.x, pos.y + upBottom - offset - downTop, pos.z);
    }

    private static float LocalY(Transform parent, Vector3 worldPos)
    {
        return parent == null ? worldPos.y : parent.InverseTransformPoint(worldPos).y;
    }

    /// <summary>
    /// The component T on the nearest parent of trans that holds one (null when none).
    /// </summary>
    public static T GetParentCom<T>(Transform trans) where T : Component
    {
        if (trans == null || trans.parent == null)
        {
            return null;
        }
        return trans.parent.GetComponentInParent<T>();
    }
}
