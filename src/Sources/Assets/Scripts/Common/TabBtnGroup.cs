/*
 * Shows the pressed look on one child tab, chosen by name or index, and the normal look on all
 * others. Each child must hold children named press and normal.
 */
using UnityEngine;

public class TabBtnGroup : MonoBehaviour 
{
	const string PRESS_BTN = "press";
	const string NORMAL_BTN = "normal";

    public TabBtnGroup()
    {
    }

    public void SetTab(string name)
    {
		for (int i = 0, n = transform.childCount; i < n; ++i)
		{
			Transform tran = transform.GetChild(i);
            
			// A name matching no child leaves every tab normal; duplicate names all show as
			// pressed.
			if(tran.name == name)
			{
                tran.FindChild(PRESS_BTN).gameObject.SetActive(true);
                tran.FindChild(NORMAL_BTN).gameObject.SetActive(false);

                continue;
            }
			tran.FindChild(PRESS_BTN).gameObject.SetActive(false);
            tran.FindChild(NORMAL_BTN).gameObject.SetActive(true);
        }
    }
	public void SetTab(int index)
	{
		for (int i = 0, n = transform.childCount; i < n; ++i)
		{
			Transform tran = transform.GetChild(i);
			if(i == index)
			{
				tran.FindChild(PRESS_BTN).gameObject.SetActive(true);
				tran.FindChild(NORMAL_BTN).gameObject.SetActive(false);

				continue;
			}
			tran.FindChild(PRESS_BTN).gameObject.SetActive(false);
			tran.FindChild(NORMAL_BTN).gameObject.SetActive(true);
		}
	}
}
