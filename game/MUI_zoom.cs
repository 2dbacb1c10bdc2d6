/*
 * Scales this object uniformly between min and max in response to zoom input, and can hide its
 * renderer on wake. Start applies mid once if it differs from 1. Update applies a step in each
 * frame where input reports a zoom. Both then notify any attached MUI_Scroll.
 */
using UnityEngine;

public class MUI_zoom : MonoBehaviour {
	
	private MUI_Scroll scroll = null;
	public bool hideOnStart = true;
	public float min = 0.5f;
	public float max = 1.5f;
	public float mid = 1.0f;
	public float speed = 1f;
	
	void Awake () {
		Renderer rend = gameObject.GetComponent<Renderer>();
		if(hideOnStart && rend)rend.enabled = false;
		scroll = gameObject.GetComponent<MUI_Scroll>();
	}
	
	void Start(){
		if(mid != 1.0f){
			float scale = transform.localScale.x;
			transform.localPosition /= scale;
			scale = Mathf.Clamp(mid, min, max);
			transform.localPosition *= scale;
			transform.localScale = new Vector3(scale, scale, scale);
			if(scroll)scroll.UpdateZoom();
		}
	}
	
	void Update () {
		if(MUI_Input.zoom){
			float scale = transform.localScale.x;
			// Dividing by the old scale and multiplying by the new one keeps the local position
			// proportional to the zoom.
			transform.localPosition /= scale;
			scale = Mathf.Clamp(scale + MUI_Input.zoomVal * speed * 0.1f, min, max);
			transform.localPosition *= scale;
			transform.localScale = new Vector3(scale, scale, scale);
			if(scroll)scroll.UpdateZoom();
		}
	}
}
