/*
 * Loads icon textures from Texture/Icon/ in Resources, falling back to the default icon when a
 * name is missing. A goods id of 0 returns null, and other ids are mapped to a name through
 * GoodsUtil.
 */
using UnityEngine;

public class IconManager
{

    public const string ICON_PATH = "Texture/Icon/";
    public const string DEFAULT_ICON = "icon_defualt";

    public static Texture LoadIcon(string name)
    {
        Texture texture = Resources.Load<Texture>(ICON_PATH + name);
        if (texture == null)
        {
            texture = Resources.Load<Texture>(ICON_PATH + DEFAULT_ICON);
        }
        return texture;
    }

    public static Texture LoadIcon(int gid)
    {
        if (gid == 0)
        {
            return null;
        }

        return LoadIcon(GoodsUtil.GetGoodsSpName(gid));
    }

}
