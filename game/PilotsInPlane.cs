/*
 * Shows one seat button per pilot slot of the selected plane and rebuilds the buttons when the
 * selection changes. OnEnable clears the last seen plane, which forces a rebuild. A frame later,
 * the coroutine destroys the old buttons and clones the hidden icon template for each seat. It
 * sends each clone its seat, the required skill and, if a pilot is seated, that pilot's material.
 */
using UnityEngine;
using System.Collections;

public class PilotsInPlane : MonoBehaviour {
	
	public GameObject icon;

	public static int seat;
	public static ePilotSkill pilotType;
	
	private GameObject plane = null;
	private GameObject[] buttons = null;
	
	public void Awake () {
		icon.SetActive(false);
	}
	
	public void OnEnable () {
		plane = null;
	}
	
	public void Update () {
		if(plane == PlayerPlanes.currentPlane)return;
		plane = PlayerPlanes.currentPlane;
		StartCoroutine(UpdateLater());
	}
	
	public IEnumerator UpdateLater () {
		yield return null;

		if(buttons != null)foreach(GameObject go in buttons){
			Destroy(go);
		}

		if(plane != null){
			PlaneBody pb = plane.GetComponent<PlaneBody>();
			buttons = new GameObject[pb.pilotType.Length];
			icon.SetActive(true);
			for(int i = 0; i<pb.pilotType.Length; i++){
				// Seats are laid out in columns of five: seat i goes to column i/5 and row i%5, so
				// seat 7 lands in column 1, row 2.
				buttons[i] = Instantiate(icon, icon.transform.position + new Vector3(i/5 * 1.5f, -(i%5), 0) * 1.5f * MUI_data.scale, icon.transform.rotation);
				buttons[i].SendMessage("SetSeat", i);
				buttons[i].SendMessage("SetType", pb.pilotType[i]);
				Vector3 tmp = buttons[i].transform.localScale;
				buttons[i].transform.parent = transform;
				buttons[i].transform.localScale = tmp;

				Pilot p = Player.GetPilot(PlayerPlanes.playerPlane.GetPilotID(i));
				if(p != null){
					buttons[i].SendMessage("SetMaterial", p.GetMaterial());
				}
			}
			icon.SetActive(false);
		}
	}
}
