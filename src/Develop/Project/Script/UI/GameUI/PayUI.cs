/*
 * Pay pop-up. Each open rebuilds one grid row per PayModel pay entry. A click on a row reads that
 * row's list index back from its name and passes it to PayModel.DoPay.
 */
using UnityEngine;
using System.Collections;
using System.Collections.Generic;

public class PayUI : PopUIBase {

    private ObjInstantian m_objIns;
    private List<Transform> m_items;

    [SerializeField]
    private UIGrid m_grid;

	void Awake () {
        m_objIns = new ObjInstantian();
        m_objIns.Init(m_grid.transform);
        m_items = new List<Transform>();
	}
	

    public override void Open(System.Collections.Hashtable param = null)
    {
        base.Open(param);
        Refresh();
    }

    public void Refresh()
    {
        List<PayInfoItem> list = PayModel.GetPayList();
        m_objIns.Instantiate(list.Count, ref m_items);
        for (int i = 0, imax = m_items.Count; i < imax; ++i)
        {
            Transform trans = m_items[i]; 
            SetItemValue(trans, list[i],i);
        }
    }

    public void SetItemValue(Transform trans, PayInfoItem data,int i)
    {
        // Stores the list index as the row name so ItemBtn can recover it.
        trans.name = i.ToString();
        // AddMissingComponent reuses the handler already on a recycled row.
        OnClickHandle handle = trans.gameObject.AddMissingComponent<OnClickHandle>();
        handle.OnClickEvent = ItemBtn;

        // Formats with two decimals, for example 6 becomes "6.00".
        trans.ExChild("pay_num").ExSetLabel(data.payNum.ToString("0.00"));
        trans.ExChild("get_num").ExSetLabel(data.money.ToString());
        trans.ExChild("ticket_num").ExSetLabel(data.ticket.ToString());
    }

    void ItemBtn(Transform trans)
    {
        // Turns the name set in SetItemValue back into the index, for example "2" selects the
        // third pay entry.
        int i = int.Parse(trans.name);
        PayModel.DoPay(i);
    }


}
