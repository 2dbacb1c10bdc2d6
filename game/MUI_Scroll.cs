using UnityEngine;

/// <summary>
/// A scrolled area: a drag moves it, kept within offset +- size/2 (times its zoom scale).
/// ScrollTo(x, y) puts its localPosition at (-x, -y).
/// </summary>
public class MUI_Scroll : MonoBehaviour
{
	public Vector2 size;
	public Vector2 offset;
	public float speed = 0.1f;

	// After every Update, so MUI_Input has read this frame's touches.
	void LateUpdate()
	{
		if (!MUI_Input.drag)
			return;
		transform.localPosition += new Vector3(MUI_Input.vDrag.x, MUI_Input.vDrag.y, 0) * speed;
		UpdateZoom();
	}

	public void UpdateZoom()
	{
		float s = transform.localScale.x;
		Vector3 p = transform.localPosition;
		p.x = Mathf.Clamp(p.x, (offset.x - size.x / 2) * s, (offset.x + size.x / 2) * s);
		p.y = Mathf.Clamp(p.y, (offset.y - size.y / 2) * s, (offset.y + size.y / 2) * s);
		transform.localPosition = p;
	}

	public void SetSize(Vector2 s)
	{
		size = s;
	}

	public void SetOffset(Vector2 o)
	{
		offset = o;
	}

	public void ResetScroll()
	{
		ScrollTo(0, 0);
	}

	public void ScrollTo(float x, float y)
	{
		transform.localPosition = new Vector3(-x, -y, transform.localPosition.z);
	}
}
