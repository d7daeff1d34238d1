/*
 * On click, slides a marker node to this button's local position. Its scale is squashed for the
 * first half of moveTime and restored in the second half.
 */
using UnityEngine;

using DG.Tweening;
public class TabMoveBtn : MonoBehaviour {

    public float moveTime = 0.25f;
    [SerializeField]
    private Transform m_moveNode;
    
    public void OnClick() 
    {
        if (m_moveNode == null)
        {
            return;
        }

        m_moveNode.DOLocalMove(transform.localPosition, moveTime);
        m_moveNode.DOScale(new Vector3(1.1f,0.8f), moveTime/2);
        m_moveNode.DOScale(1, moveTime / 2).SetDelay(moveTime/2);
    }
}
