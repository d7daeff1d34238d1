/*
 * Record detail pop-up. Awake caches four child transforms by name. Refresh fills in the localized
 * name, area and description, selects the icon tab by record type and sets the icon from the goods
 * id.
 */
using UnityEngine;
using System.Collections;

public class RecordDetailUI : PopUIBase {

    private Transform m_titleLb;
    private Transform m_icon;
    private Transform m_areaLb;
    private Transform m_des;

    void Awake()
    {
        m_titleLb = transform.ExChild("tips_root");
        m_icon = transform.ExChild("item_root");
        m_areaLb = transform.ExChild("area_lb");
        m_des = transform.ExChild("des_root");
    }

    public override void Open(System.Collections.Hashtable param = null)
    {
        base.Open(param);
    }

    public override void Close()
    {
        base.Close();
    }

    public void Refresh(RecordItemDetail data)
    {
        m_titleLb.ExSetLocalLabel(data.nameID);
        m_areaLb.ExSetLocalLabel(data.areaID);
        m_des.ExSetLocalLabel(data.desID);
        // The icon is set on the transform that ExSetTab returns for the type's tab.
        m_icon.ExSetTab((int)data.type).ExSetIcon(data.gid);
    }
}
