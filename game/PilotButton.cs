/*
 * Seat button for one pilot slot. It shows the required skill as one of four icon-atlas rows, with
 * skill 0 at offset 0.75. If a pilot is seated, it shows that pilot's material instead. On click
 * it records its seat and type in PilotsInPlane.
 */
using UnityEngine;

public class PilotButton : MonoBehaviour {
	
	public Renderer icon;
	public GameObject hand;

	private int seat;
	private ePilotSkill pilotType;
	
	public void SetType(ePilotSkill s){
		int t = (int)s;
		t = 3 - t;
		icon.material.mainTextureOffset = new Vector2(0, 0.25f * t);
		pilotType = s;
		hand.SetActive(true);
	}
	
	public void SetSeat(int s){
		seat = s;
	}
	
	public void SetMaterial(Material m){
		gameObject.GetComponent<Renderer>().material = m;
		hand.SetActive(false);
	}
	
	public void Click(){
		PilotsInPlane.seat = seat;
		PilotsInPlane.pilotType = pilotType;
	}
}
