using UnityEngine;

public class DragItemMono : MonoBehaviour
{
	[SerializeField]
	private DragMono m_dragMono;

	private void Awake()
	{
		if(m_dragMono == null)
		{
			m_dragMono = transform.ExParentComponent < DragMono >();
		}
	}

	public void OnDrag(Vector2 delta)
	{
		m_dragMono.OnDrag(delta);
	}
}
