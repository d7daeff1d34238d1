/*
 * Inspector-filled background texture plus candidate player and friend images and anchor
 * transforms for one card layout.
 */
using UnityEngine;
using System.Collections.Generic;

public class CardAttribute : MonoBehaviour 
{
    [Tooltip("背景图片")]
    public Texture BgTexture;

    [Tooltip("主角可能随机到的图片")]
    public List<Texture> PlayerTxList;

    [Tooltip("主角可能随机到的坐标点")]
    public List<Transform> PlayerPosition;

    [Tooltip("朋友可能随机到的图片")]
    public List<Texture> FriendList;

    [Tooltip("朋友可能随机到的坐标点")]
    public List<Transform> FriendPosition;

}
