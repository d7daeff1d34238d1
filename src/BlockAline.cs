using UnityEngine;

public class BlockAline : MonoBehaviour {

	public Transform up;
	// 偏移量
	public float offset = 10;
	
	public void Refresh()
	{
		UtilTools.SetWidgetUpDown (up, transform, offset);
	}
}
