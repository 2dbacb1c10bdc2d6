/*
 * On click, moves the target 0.5 units toward negative z from this object, shows it and hides an
 * optional object.
 */
using UnityEngine;

public class MUI_click_Select : MonoBehaviour {
	
	public Transform target;
	public GameObject hideTarget;
	
	public void Click () {
		target.position = transform.position - new Vector3(0, 0, 0.5f);
		target.gameObject.SetActive(true);
		if(hideTarget != null)hideTarget.SetActive(false);
	}
}
