using UnityEngine;

public class ContentResizeBg : MonoBehaviour 
{

	public float topOffset;
	public float bottomOffset;
	public Transform content;

	public void Refresh()
	{
		UIWidget widget = transform.GetComponent<UIWidget>();

		if (widget == null) 
		{
			return;
		}

		Bounds bounds = NGUIMath.CalculateAbsoluteWidgetBounds (content);

		Vector3 up = transform.parent.InverseTransformPoint (bounds.center + bounds.size / 2f);
		Vector3 down = transform.parent.InverseTransformPoint (bounds.center - bounds.size / 2f);

		UIWidget.Pivot originPivot = widget.pivot;

		widget.pivot = UIWidget.Pivot.Top;

		transform.localPosition = new Vector3 (transform.localPosition.x, up.y + topOffset, transform.localPosition.z);
		widget.height = (int)(up.y - down.y + bottomOffset+topOffset);

		widget.pivot = originPivot;


		if (widget.hasBoxCollider && widget.autoResizeBoxCollider) 
		{
			widget.ResizeCollider ();
		}
	}

}
