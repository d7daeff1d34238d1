/*
 * Holds inspector-assigned transforms for the postcard's player, friend, rain, background and
 * decorative nodes.
 */
using UnityEngine;

public class PostCardNodeConfig : MonoBehaviour 
{
    public Transform PlayerTxNode;
    public Transform FriendTxNode;
    public Transform RainNode;
    public Transform BgNode;
    public Transform Bg2Node;
    public Transform Bg3Node;
    public Transform ButtflyNode;
    public Transform XiShuaiNode;
}
