/*
 * Sets this text object's x scale so that non-uniform parent scaling does not stretch its glyphs.
 */
using UnityEngine;

public class MUI_setup_TextScale : MonoBehaviour {

	
	void Start () {
		Calculate();
	}
	
	public void Calculate(){
		Vector3 s = new Vector3(transform.localScale.y, transform.localScale.y, 1f);
	
		Vector3 p = new Vector3(1, 1, 1);
		
		Transform parent = transform.parent;
		while(parent){
			p.x *= parent.localScale.x;
			p.y *= parent.localScale.y;
			parent = parent.parent;
		}
		// Example: parents with a combined scale of 4 by 1 give x = y/4, so the world scale ends
		// up equal on both axes.
		s.x *= p.y/p.x;
		
		transform.localScale = s;
	}
	
	public void CalculateAuto(){
		TextMesh tm = gameObject.GetComponent<TextMesh>();
		tm.characterSize = 1.0f;
		tm.fontSize = 30;
		Vector3 s = new Vector3(transform.localScale.y, transform.localScale.y, 1f);
		s.y = 0.2f;
		transform.localScale = s;
		Calculate();
	}
}
