/*
 * Shows one child of this transform, chosen by name or index, hides the rest, and records the
 * shown child and its name.
 */
using UnityEngine;

public class TabGroup : MonoBehaviour 
{
    [HideInInspector]
    public string nowTabName;

    private Transform m_curTabTransform;
    public Transform currentTab
    {
        get { return this.m_curTabTransform; }
    }

    public int count 
    {
        get { return transform.childCount; }
    }

    public TabGroup()
    {
    }

	public Transform SetTab(string name)
	{
		Transform target = null;
		for (int i = 0, n = transform.childCount; i < n; ++i)
		{
			Transform tran = transform.GetChild(i);
			// Duplicate names are all shown, and currentTab ends up as the last of them.
			if(tran.name == name)
			{
                nowTabName = name;
				tran.gameObject.SetActive(true);
                target = tran;
				continue;
			}
            
            tran.gameObject.SetActive(false);
		}
        // With no match, every child is hidden and currentTab becomes null, but nowTabName keeps
        // its previous value.
        this.m_curTabTransform = target;
        return target;
    }
    public Transform SetTab(int index)
    {
		Transform target = null;
        for (int i = 0, n = transform.childCount; i < n; ++i)
        {
            Transform tran = transform.GetChild(i);
            if (index == i)
            {
                nowTabName = tran.name;
                tran.gameObject.SetActive(true);
                target = tran;
                continue;
            }
            tran.gameObject.SetActive(false);
        }
        this.m_curTabTransform = target;
        return target;
    }
}
