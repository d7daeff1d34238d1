/*
 * Shows what the player gained: one treasure slot and a grid of specialty slots. Refresh clears
 * the treasure slot when there is no treasure, and otherwise tints the icon by completion.
 * Specialties fill the grid's existing child slots in list order.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class GainTreasureSpUI : PopUIBase
{
    private Transform m_treasureRoot;
    private Transform m_specialtyRoot;


    public GainTreasureSpUI()
    {
    }

    private void Awake()
    {
        m_treasureRoot = transform.ExChild("treasure_root");
        m_specialtyRoot = transform.ExChild("spcialty_root");
    }

    public override void Open(Hashtable param = null)
    {
        base.Open(param);
    }

    public override void Close()
    {
        base.Close();
    }

    public void Refresh(Treasure treasure, List<Specialty> specialtyList)
    {
        if (treasure == null)
        {
            m_treasureRoot.ExSetIconNull();
        }
        else
        {
            // Complete treasures are drawn in white and incomplete ones in black, which leaves
            // only a silhouette.
            m_treasureRoot.ExTexture().color = treasure.IsComplete()? Color.white:Color.black;
            m_treasureRoot.ExSetIcon(treasure.mGid);
        }
        UIGrid grid = m_specialtyRoot.ExComponent<UIGrid>();
        List<Transform> childList = grid.GetChildList();
        // The number of slots comes from the grid's children, so specialties beyond that count are
        // not shown.
        for (int i = 0, count = childList.Count; i < count; i++)
        {
            Transform _trans = grid.GetChild(i);
            if (i < specialtyList.Count)
            {
                _trans.ExSetIcon(specialtyList[i].mGid);
                _trans.ExSetLabel(specialtyList[i].Count.ToString());
            }
            else
            {
                // Unused slots get icon id 0 and an empty label.
                _trans.ExSetIcon(0);
                _trans.ExSetLabel(string.Empty);
            }
        }

    }

}
