/*
 * Builds the paint-shop grid of colour or decal buttons for a chosen category and applies choices
 * to the current plane. Start stores the static instance that SetID forwards to. Setup clones the
 * hidden prefab once per entry and passes each clone its colour or decal by message. PaintColor
 * and SetDecal write the chosen value into the plane's colour setup and send that setup to the
 * plane object.
 */
using UnityEngine;

public class PaintDecalList : MonoBehaviour {
	
	public GameObject helpText;
	
	public GameObject prefab;
	public int colorID = 0;
	
	private Color[] colors;
	
	public int decalID = 0;
	public string[] decals;
	
	public float distY = 1.0f;
	
	private GameObject[] buttons;
	
	public static PaintDecalList instance = null;
	
	public void OnEnable () {
		helpText.SetActive(true);
	}
	
	public void OnDisable () {
		ClearButtons();
	}
	
	public void Start () {
		instance = this;
		prefab.SetActive(false);
	}

	public static void SetID(int id){
		instance.Setup(id);
	}
	
	public void Setup(int id){
		helpText.SetActive(false);
		colorID = -1;
		decalID = 0;
		// Ids 0-5 select a colour slot. Ids 6 and 7 give decalID -1 and -2 (map A and map B). Ids
		// 8 and up give decal slot id-8.
		if(id < 6){
			colorID = id;
		} else if(id < 8){
			decalID = -(id - 5);
		} else {
			decalID = id - 8;
		}
		
		ClearButtons();
		
		if(buttons != null){
			foreach(GameObject go in buttons){
				if(go != null){
					Destroy(go);
				}
			}
		}
		
		prefab.SetActive(true);
		
		int c=0;
		float dx;
		
		if(colorID > -1){
			//Colors
			if(colorID < 2){
				colors = ColorsList.GetListA();
			} else {
				colors = ColorsList.GetListB();
			}

			c = colors.Length;
			buttons = new GameObject[c];
			// Buttons fill two rows: index c goes to column c/2 and row c%2. For example, 6
			// entries with distY 1 give dx -1.5, so the columns sit at -1.5, -0.5 and 0.5.
			dx = - (c * distY / 4);
			while(c-- > 0){
				buttons[c] = Instantiate(prefab, prefab.transform.position + new Vector3(dx + c / 2 * distY, (c%2) * distY, 0), prefab.transform.rotation);
				buttons[c].SendMessage("SetPaintColor", colors[c]);
				buttons[c].transform.parent = transform;
				// Below colour editor level 2, each even-index button (row offset 0) is locked.
				buttons[c].SendMessage("Locked", Premium.GetColorEditorLevel() < 2 && c%2 < 1);

			}
				
		} else {
			//Decals
			string[] list = decals[decalID+2].Split(',');
			c = list.Length;
			buttons = new GameObject[c];
			dx = - (c * distY / 4);
			while(c-- > 0){
				buttons[c] = Instantiate(prefab, prefab.transform.position + new Vector3(dx + c / 2 * distY, (c%2) * distY, 0), prefab.transform.rotation);
				if(decalID == -1){
					buttons[c].SendMessage("SetTextureName", "PlaneMapA_");
				} else if(decalID == -2){
					buttons[c].SendMessage("SetTextureName", "PlaneMapB_");
				} else {
					buttons[c].SendMessage("SetTextureName", "PlaneDecal_");
				}
				// For the two map categories, the parsed id is sent negated.
				buttons[c].SendMessage("SetDecal", int.Parse(list[c]) * (decalID >= 0 ? 1 : -1));
				// Below colour editor level 2, decals after the first six are locked.
				buttons[c].SendMessage("Locked", Premium.GetColorEditorLevel() < 2 && c > 5);
				buttons[c].transform.parent = transform;
			}
		}
				
		prefab.SetActive(false);
	}
	
	private void ClearButtons(){
		if(buttons != null){
			foreach(GameObject go in buttons){
				if(go != null){
					Destroy(go);
				}
			}
		}
	}
	
	public void PaintColor(Color c){
		InitializePlaneColorSetup();
		PlayerPlane pp = PlayerPlanes.playerPlane;
		GameObject go = PlayerPlanes.currentPlane;
		
		pp.colorSetup.colors[colorID] = c;
		pp.colorID = -1;
		
		go.SendMessage("SetColorSetup", pp.colorSetup);
	}
	
	
	public void SetDecal(int d){
		InitializePlaneColorSetup();
		PlayerPlane pp = PlayerPlanes.playerPlane;
		GameObject go = PlayerPlanes.currentPlane;
		
		if(decalID == -1){
			//pattern/mapA
			pp.colorSetup.texAid = d;
		} else if(decalID == -2){
			//mapB
			pp.colorSetup.texBid = d;
		} else {
			pp.colorSetup.decals[decalID].id = d;
		}
		pp.colorID = -1;
		
		go.SendMessage("SetColorSetup", pp.colorSetup);
	}
	
	/// <summary>
	/// Does nothing if the plane already has a setup. Otherwise it creates one, fills it from the
	/// preset chosen by colorID, and sets colorID to -1.
	/// </summary>
	public void InitializePlaneColorSetup(){
		PlayerPlane pp = PlayerPlanes.playerPlane;
		if(pp.colorSetup != null)return;
		
		PlaneColorSetup setup = AirplaneMaterialManager.GetSetupByID(pp.colorID);
		
		pp.colorSetup = new PlaneColorSetup();
		pp.colorSetup.CopyFrom(setup);
		pp.colorID = -1;
		
	}

}
