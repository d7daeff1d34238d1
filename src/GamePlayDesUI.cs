/*
 * Shows a scrollable list of collapsible entries, one per child of m_modelRoot. Opening the popup
 * collapses every entry's "detail" child and wires each entry's click to ItemBtn. Each click
 * toggles one detail panel and calls Refresh, which re-aligns blocks, resizes backgrounds,
 * restacks the entries top to bottom with a 15-unit gap, and resets the scroll position.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GamePlayDesUI : PopUIBase
{

    [SerializeField]
    Transform m_modelRoot;

    [SerializeField]
    UIScrollView m_scrollView;

    public override void Init()
    {
        base.Init();
    }
    public override void Open(System.Collections.Hashtable param = null)
    {
        base.Open(param);

        int len = m_modelRoot.childCount;
        for (int i = 0; i < len; i++)
        {
            Transform trans = m_modelRoot.GetChild(i);
            trans.ExChild("detail").gameObject.SetActive(false);
            trans.ExComponent<OnClickHandle>().OnClickEvent = ItemBtn;
            trans.ExComponent<BtnUpDownTab>().SetStatus(BtnUpDownType.Up);
        }
        Refresh();
    }

    public override void Close()
    {
        base.Close();
    }

    public void ItemBtn(Transform trans)
    {
        // The "detail" panel is looked up under the parent of the transform passed in, not under
        // that transform itself.
        Transform detail = trans.parent.ExChild("detail");
        detail.gameObject.SetActive(!detail.gameObject.activeSelf);
        Refresh();
    }


    public void Refresh()
    {
        List<BlockAline> alines = transform.ExAllComponent<BlockAline>();
        for (int i = 0, imax = alines.Count; i < imax; i++)
        {
            BlockAline line = alines[i];
            line.Refresh();
        }

        // Backgrounds are resized after the block alignment, and both happen before the restacking
        // below, so the stacking uses the updated sizes.
        List<ContentResizeBg> bgs = transform.ExAllComponent<ContentResizeBg>();
        for (int i = 0, imax = bgs.Count; i < imax; i++)
        {
            ContentResizeBg bg = bgs[i];
            bg.Refresh();
        }

        // Entries are stacked in pairs (i, i+1), each one placed under the one before it. With 3
        // children this runs for (0,1) and (1,2); with 0 or 1 child it does nothing.
        int len = m_modelRoot.childCount - 1;
        for (int i = 0; i < len; i++)
        {
            Transform up = m_modelRoot.GetChild(i);
            Transform down = m_modelRoot.GetChild(i + 1);
            UtilTools.SetWidgetUpDown(up, down, 15f);
        }

        m_scrollView.ResetPosition();
    }
}
