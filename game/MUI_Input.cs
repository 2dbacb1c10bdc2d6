using UnityEngine;

/// <summary>
/// Put on the UI camera: it is the camera GetCamera returns, and each frame its Update reads the
/// touches: two touches moving is a pinch (zoomVal: the change of their distance, scaled), one
/// moving touch is a drag (vDrag: its move, scaled).
/// </summary>
public class MUI_Input : MonoBehaviour
{
	public static bool zoom;
	public static float zoomVal;
	public static bool drag;
	public static Vector2 vDrag;

	static Camera cam;

	public static Camera GetCamera()
	{
		return cam;
	}

	void Awake()
	{
		cam = GetComponent<Camera>();
	}

	void Update()
	{
		zoom = drag = false;
		zoomVal = 0;
		vDrag = Vector2.zero;

		if (Input.touchCount == 2)
		{
			Touch a = Input.GetTouch(0);
			Touch b = Input.GetTouch(1);
			if (a.phase == TouchPhase.Moved || b.phase == TouchPhase.Moved)
			{
				float before = ((a.position - a.deltaPosition) - (b.position - b.deltaPosition)).magnitude;
				zoomVal = ((a.position - b.position).magnitude - before) * 0.01f;
				zoom = true;
			}
		}
		else if (Input.touchCount == 1 && Input.GetTouch(0).phase == TouchPhase.Moved)
		{
			vDrag = Input.GetTouch(0).deltaPosition * 0.1f;
			drag = true;
		}
	}

	void OnDisable()
	{
		zoom = drag = false;
	}
}
