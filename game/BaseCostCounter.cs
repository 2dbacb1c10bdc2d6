/*
 * Shows base cost, plane count and crew/pilot counts in a TextMesh, and prints them again only
 * when Player.BaseCost differs from the cached value.
 */
using UnityEngine;

public class BaseCostCounter : MonoBehaviour {

	private int cash;

	public void Start () {
		Print();
	}
	
	public void Update () {
		if(cash != Player.BaseCost()) {
			Print();
		}
	}

	public void Print() {
		cash = Player.BaseCost();
		GetComponent<TextMesh>().text = string.Empty + cash + "\n" + Player.GetPlanesCount() + "\n" + Player.GetCrewCount() + "/" + Player.GetPilotsCount();
	}
}
