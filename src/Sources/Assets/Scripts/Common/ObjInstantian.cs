/*
 * Pools copies of a template object, which is the first child of the parent given to Init and
 * stays in the pool as item 0. Instantiate grows or shrinks the pool to a requested count by
 * cloning or destroying items, and hands back the active ones. Add appends one clone, and Clear
 * destroys all items but the template.
 */
using UnityEngine;
using System.Collections.Generic;

public class ObjInstantian  {
    private Transform m_curParent;

    private GameObject m_templateObj;

    private List<Transform> m_itemList = new List<Transform>();

    public int count
    {
        get { return this.m_itemList.Count; }
    }

    public ObjInstantian()
    { }

    public void Init(Transform parent) 
    {
        // With no child there is no template, so the previous parent, template and pool are kept.
        if (parent.childCount <= 0)
        {
            return;
        }
        this.m_itemList.Clear();
        this.m_itemList.Add(parent.GetChild(0));
        this.m_itemList[0].SetActive(false);
        this.m_curParent = parent;
        this.m_templateObj = this.m_itemList[0].gameObject;
    }

    public void Clear() 
    {
        for (int i = 0; i < this.m_itemList.Count; ++i) 
        {
            if (this.m_itemList[i] != null) 
            {
                if (this.m_itemList[i].gameObject == this.m_templateObj)
                {
                    this.m_templateObj.SetActive(false);
                    continue;
                }
                GameObject.DestroyImmediate(this.m_itemList[i].gameObject);
            }
        }
        // The pool is now empty, so the next Instantiate clones the hidden template even for item
        // 0.
        this.m_itemList.Clear();
    }



    public void Instantiate(int needNum, ref List<Transform> needList) 
    {
        //初始化要拿到物体
        needList.Clear();
        Transform trans = null;
        for (int i = 0, n = needNum; i < n; ++i)
        {
            if (i < this.m_itemList.Count)
            {
                trans = this.m_itemList[i];
            }
            else
            {
                trans = GameObject.Instantiate(m_templateObj).transform;
                this.m_itemList.Add(trans);
                // Setting parent keeps the world position, so local scale and position are copied
                // from the template afterwards.
                trans.parent = this.m_curParent;
                trans.name = this.m_templateObj.name;
                trans.localScale = m_templateObj.transform.localScale;
                trans.localPosition = m_templateObj.transform.localPosition;
            }
            needList.Add(trans);
            trans.SetActive(true);
        }

        // Extra items are destroyed, except the template, which is only hidden. For example, a
        // pool of 5 asked for 2 keeps items 0 and 1 and destroys items 2 to 4.
        for (int i = needNum; i < this.m_itemList.Count; ++i)
        {
            if (this.m_itemList[i].gameObject == this.m_templateObj)
            {
                this.m_itemList[i].gameObject.transform.SetActive(false);
                continue;
            }

            GameObject.DestroyImmediate(this.m_itemList[i].gameObject);
            this.m_itemList.Remove(this.m_itemList[i]);
            // Steps back so the item shifted into slot i is not skipped.
            i--;

        }
    }


    public Transform Add()
    {
        Transform trans = GameObject.Instantiate(m_templateObj).transform;
        this.m_itemList.Add(trans);
        trans.parent = this.m_curParent;
        trans.name = this.m_templateObj.name;
        trans.localScale = m_templateObj.transform.localScale;
        trans.localPosition = m_templateObj.transform.localPosition;

        trans.SetActive(true);
        return trans;
    }



    public Vector3 GetFirstChildPosition()
    {
        return m_templateObj.transform.position;
    }
}
