using UnityEngine;

public class BtnUpDownTab : MonoBehaviour {

	public const string DOWN_NAME = "down";
	public const string UP_NAME = "up";

	[SerializeField]
	private BtnUpDownType m_type;

	void Start()
	{
		Refresh ();
	}

	public void OnClick()
	{
		m_type = m_type == BtnUpDownType.Down ? BtnUpDownType.Up : BtnUpDownType.Down;
		Refresh ();
	}

	public void SetStatus(BtnUpDownType type)
	{
		m_type = type;
		Refresh ();
	}

	public void Refresh()
	{
		string name = m_type == BtnUpDownType.Up ? UP_NAME : DOWN_NAME;
		for (int i = 0, count = transform.childCount; i < count; ++i) 
		{
			Transform widget = transform.GetChild (i);
			if (widget.name == name) 
			{
				widget.gameObject.SetActive (true);
			}
			else 
			{
				widget.gameObject.SetActive (false);
			}
		}
	}
}
