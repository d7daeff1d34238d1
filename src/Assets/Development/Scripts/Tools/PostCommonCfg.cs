/*
 * Inspector-filled texture lists for each postcard background tier, the player and friends, rain,
 * and tent, dish and adventure cards, reachable through a static Instance.
 */
using UnityEngine;
using System.Collections.Generic;

/// <summary>
/// 常用postcard纹理资源
/// </summary>
public class PostCommonCfg : MonoBehaviour 
{
    /// <summary>
    /// Set by Awake; null until an instance has awoken, and if several exist, the one that woke
    /// last is returned.
    /// </summary>
    private static  PostCommonCfg mInstance;

    [Tooltip("SSR卡背景图片")]
    public List<Texture> SSRcardBgList;

    [Tooltip("SR卡背景图片")]
    public List<Texture> SRcardBgList;

    [Tooltip("R卡背景图片")]
    public List<Texture> RcardBgList;
    [Tooltip("A卡背景图片")]
    public List<Texture> AcardBgList;

    [Tooltip("B卡背景图片")]
    public List<Texture> BcardBgList;

    [Tooltip("C卡背景图片")]
    public List<Texture> CcardBgList;

    [Tooltip("D卡背景图片")]
    public List<Texture> DcardBgList;

    [Tooltip("主角图片")]
    public List<Texture> PlayerTx;

    [Tooltip("朋友图片")]
    public List<Texture> FriendsTx;

    [Tooltip("下雨图片")]
    public List<Texture> RainTx;

    [Tooltip("帐篷图片")]
    public List<Texture> TentTx;

    [Tooltip("盘子图片")]
    public List<Texture> DishTx;

    [Tooltip("冒险图片")]
    public List<Texture> AdvenTx;


    public void Awake()
    {
        mInstance = this;
    }

    public static PostCommonCfg Instance
    {
        get
        {
            return mInstance;
        }
    }
}
