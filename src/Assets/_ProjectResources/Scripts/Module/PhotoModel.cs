/*
 * Builds postcard GameObjects from the Postcards list in the player data, and removes cards from
 * that list. Each card names a prefab template loaded from Resources. Its show info gives texture
 * paths for the background, rain, player and friend layers, and point indexes for where the player
 * and friend go. A layer with a path is shown and textured; one without is hidden, and a missing
 * node is created under the root only when something must be shown. Deleting edits the list and
 * then calls Save.
 */
using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// 明信片相册
/// </summary>
public class PhotoModel
{
    public static List<GameObject> GetPhotoList()
    {
        // Each call instantiates one new object for every card, in list order.
        return Singleton<PlayerData>.Instance.Postcards.ConvertAll(card => GetPhotoObj(card));
    }

    //按卡片模板生成明信片: 每层纹理按路径加载, 主角和朋友放在各自的位置点
    public static GameObject GetPhotoObj(Postcard card)
    {
        GameObject obj = GameObject.Instantiate(Resources.Load<GameObject>(card.GetTemplatePath()));
        PostcardShowInfo info = card.GetPostcardShowInfo();
        // Adds PostCardNodeConfig when the template lacks one; its node fields go by ref so
        // SetLayer can store the nodes it creates.
        PostCardNodeConfig node = NGUITools.AddMissingComponent<PostCardNodeConfig>(obj);
        CardAttribute attr = obj.GetComponent<CardAttribute>();

        SetLayer(obj, ref node.BgNode, "BgNode", info.bgImage);
        SetLayer(obj, ref node.Bg2Node, "Bg2Node", info.bgLayer2Image);
        SetLayer(obj, ref node.Bg3Node, "Bg3Node", info.bgLayer3Image);
        SetLayer(obj, ref node.RainNode, "RainNode", info.rainImage);

        Transform player = SetLayer(obj, ref node.PlayerTxNode, "PlayerTxNode", info.PlayerImage);
        // The player's index is lowered by one, so PlayerPosIndex 1 picks PlayerPosition[0], while
        // FriendPosIndex below is used unchanged; without a CardAttribute, positions stay as in
        // the template.
        SetPosition(player, attr == null ? null : attr.PlayerPosition, info.PlayerPosIndex - 1);

        //蝴蝶和蟋蟀有自己的节点
        CardFriend cardFriend = info.FriendType;
        // Only one of the three friend nodes gets the image; the other two get null and are
        // hidden: CdF_HuDie uses ButtflyNode, CdF_XiShuai uses XiShuaiNode, any other type uses
        // FriendTxNode.
        bool other = cardFriend != CardFriend.CdF_HuDie && cardFriend != CardFriend.CdF_XiShuai;
        Transform fly = SetLayer(obj, ref node.ButtflyNode, "ButtflyNode", cardFriend == CardFriend.CdF_HuDie ? info.FriendImage : null);
        Transform xiShuai = SetLayer(obj, ref node.XiShuaiNode, "XiShuaiNode", cardFriend == CardFriend.CdF_XiShuai ? info.FriendImage : null);
        Transform friend = SetLayer(obj, ref node.FriendTxNode, "FriendTxNode", other ? info.FriendImage : null);
        friend = other ? friend : (cardFriend == CardFriend.CdF_HuDie ? fly : xiShuai);
        SetPosition(friend, attr == null ? null : attr.FriendPosition, info.FriendPosIndex);
        return obj;
    }

    public static void DeletePhoto(int index)
    {
        // RemoveAt throws for an index outside the list; the Postcard overload does nothing to the
        // list when the card is absent, yet still saves.
        Singleton<PlayerData>.Instance.Postcards.RemoveAt(index);
        Singleton<PlayerData>.Instance.Save();
    }

    public static void DeletePhoto(Postcard card)
    {
        Singleton<PlayerData>.Instance.Postcards.Remove(card);
        Singleton<PlayerData>.Instance.Save();
    }

    //有路径: 显示并加载纹理; 没有: 隐藏
    static Transform SetLayer(GameObject root, ref Transform node, string name, string path)
    {
        bool show = !string.IsNullOrEmpty(path);
        // With no path and no node, nothing is created and null is returned, which SetPosition
        // ignores.
        if (node == null && show)
        {
            node = new GameObject(name).transform;
            node.parent = root.transform;
        }
        if (node != null)
        {
            node.gameObject.SetActive(show);
        }
        if (show)
        {
            NGUITools.AddMissingComponent<UITexture>(node.gameObject).mainTexture = Resources.Load<Texture>(path);
        }
        return node;
    }

    static void SetPosition(Transform trans, List<Transform> points, int index)
    {
        // Does nothing on any null or an index outside points, e.g. -1 when PlayerPosIndex is 0.
        if (trans != null && points != null && index >= 0 && index < points.Count && points[index] != null)
        {
            trans.localPosition = points[index].localPosition;
        }
    }
}
