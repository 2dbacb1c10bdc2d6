/*
 * Fills one pilot card in the pilots menu and handles its button. The mode must be set before
 * SetPilot: 0 assigns the pilot to the seat recorded in PilotsInPlane, 1 starts training, and 2
 * recruits. SetPilot shows the name, skill bars and price. Outside recruit mode it also shows the
 * pilot's state or plane, tinted by state. Click acts on the mode and reports back to the parent
 * window.
 */
using UnityEngine;

public class PilotInfoTag : MonoBehaviour {
	
	public TextMesh tmN; //pilot name
	public TextMesh tmA; //assigned plane name
	
	public Renderer[] progress;
	
	public TextMesh tmP; //price
	public TextMesh tmB; //button text

	private Pilot pilot;
	private int mode;
	
	private MenuPilots parentWnd;

	private float progressDx;
	private float progressX;
	
	/// <summary>
	/// Reads the first bar's x and the spacing between the first two bars, so SetPilot can repack
	/// the visible bars. At least two progress renderers are required.
	/// </summary>
	void Awake () {
		progressX = progress[0].transform.localPosition.x;
		progressDx = progress[1].transform.localPosition.x - progressX;
	}
	
	public void SetParentWnd(MenuPilots _parentWnd){
		parentWnd = _parentWnd;
	}

	public void SetMode(int m){
		mode = m;
		tmP.gameObject.SetActive(mode == 2);
	}

	public void SetPilot(Pilot p){
		if(mode == 0){
			tmB.text = Trl.Get("tAssign");
		}
		if(mode == 1){
			tmB.text = Trl.Get("tTrainPilot");
		}
		if(mode == 2){
			tmB.text = Trl.Get("tRecruit");
		}
		pilot = p;
		ePilotState state = pilot.GetState();
		
		gameObject.GetComponent<Renderer>().material = p.GetMaterial();

		int i = 4;
		int c = 0;
		int skill;
		// Walks skills 3 down to 0. Each nonzero skill shows its bar at slot c with opacity
		// skill*0.2, so skill 5 is fully opaque. For example, skills {2,0,0,4} put bar 3 in slot 0
		// and bar 0 in slot 1.
		while(i-- > 0){
			skill = pilot.skills[i];
			if(skill > 0){
				progress[i].gameObject.SetActive(true);
				progress[i].material.SetColor("_Color", new Color(0, 1, 0, skill * 0.2f));
				Vector3 v = progress[i].transform.localPosition;
				v.x = progressX + c * progressDx;
				progress[i].transform.localPosition = v;

				c++;
			} else {
				progress[i].gameObject.SetActive(false);
			}
		}

		tmP.text = "" + pilot.RecruitPrice();
		tmN.text = pilot.GetName();
		tmN.gameObject.SendMessage("TextChanged");
		
		if(mode == 2){
			tmA.text = "";
			tmN.color = new Color(1f, 0.9f, 0.5f, 1);
			return;
		}
		
		i = (int)state;
		if(state == ePilotState.inPlane){
			PlayerPlane pp = Player.GetPlayerPlaneWithPilot(pilot);
			if(pp != null){
				tmA.text = pp.GetNameShort();
			} else {
				tmA.text = "";
			}
		} else {
			tmA.text = Trl.Get("tPilotState_" + i);
		}
		
		tmA.gameObject.SendMessage("TextChanged");
		
		Color color;
		switch(state){
		case ePilotState.readyForAction:
			color = new Color(1f, 1f, 1f, 1);
			break;
		case ePilotState.inPlane:
			color = new Color(0.7f, 1f, 0.7f, 1);
			break;
		case ePilotState.wounded:
			color = new Color(1f, 0.8f, 0.8f, 1);
			break;
		default:
			color = new Color(1f, 1f, 1f, 1);
			break;
		}
		
		tmN.color = color;
		tmA.color = color;
		
	}

	public void Click(){
		if(mode == 2){
			int price = pilot.RecruitPrice();
			// During the pilots tutorial step, a gold shortfall is covered by adding the price
			// first, so the gold check below passes.
			if(Player.GetGold() < price && Tutorial.GetStep() == (int)eTutorial.pilots){
				//give him recruit
				Player.AddGold(price);
			}
			if(Player.GetGold() < price){
				Radio.MessageBase("NotEnoughGold");
				MessageBox.ShowGoldInApp(Trl.Get("t_NotEnoughGold"));
				return;//not enough gold
			}

			// Capacity is barracks count times pilotsInBarrack.
			if(Player.GetPilotsCount() >= Player.structures[(int)eBuilding.barracks] * Player.pilotsInBarrack){
				Radio.MessageBase("NotEnoughBarracks");
				MessageBox.Show(Trl.Get("t_NotEnoughBarracks"));
				return;//not enough place
			}
			
			Player.AddGold(-price);
			Player.AddPilot(pilot);
			
			Radio.Message(eRadio.pilotRecruited);
		
			parentWnd.RemovePilot(pilot);
		
		} else if(mode == 1){
			TrainButton.pilot = pilot;
			parentWnd.StartTraining(pilot);
		} else {

			// Wounded pilots cannot be assigned. Any other pilot leaves their previous plane
			// before taking the seat.
			ePilotState state = pilot.GetState();
			if(state == ePilotState.wounded){
				return;
			}
		
			pilot.RemoveFromPlane();
			PlayerPlanes.playerPlane.SetPilot(PilotsInPlane.seat, Player.GetPilotIndex(pilot));
			SetPilot(pilot);	
			
			Radio.Message(eRadio.pilotAssignedToPlane);
			PlayerPlanes.PrintState();
			
			parentWnd.UpdatePilotsList(false);

			parentWnd.GoBack();
		}
			
	}
}
