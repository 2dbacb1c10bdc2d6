/*
 * From Start, runs a coroutine once the tutorial is finished. It waits for the fade-in, then 1.3
 * seconds, then until no message box or base window is open. After that it announces any wounded
 * pilots by radio and message box.
 */
using UnityEngine;
using System.Collections;

public class Nurse : MonoBehaviour {
	
	public void Start () {
		StartCoroutine(StartYielded());
	}
	
	public IEnumerator StartYielded () {
		if(Tutorial.GetStep() >= (int)eTutorial.finished){
			while(Fade.IsFadingIn()){
				yield return null;
			}
			yield return new WaitForSeconds(1.3f);
			while(MessageBox.IsOpen() || BaseMenu.IsOpenedAnyBaseWindow())yield return null;
			int c = GetWoundedPilotsCount();
			// With zero wounded pilots no message is shown; one uses the singular notice, and two
			// or more use the plural.
			if(c >= 1){
				// With the surgeon booster, all pilots are healed instead of shown a notice; c > 0 is
				// already guaranteed here.
				if(c > 0 && Premium.HasBooster((int)eBooster.surgeon)){
					Player.HealAll();
					Radio.MessageBase("NurseSurgeon");
					MessageBox.ShowNurse(Trl.Get("t_NurseSurgeon"));
				} else {
					if(c == 1){
						Radio.Stop();
						Radio.MessageBase("NursePilotWounded");
						MessageBox.ShowNurse(Trl.Get("t_NursePilotWounded"));
					} else {
						Radio.Stop();
						Radio.MessageBase("NursePilotsWounded");
						MessageBox.ShowNurse(Trl.Get("t_NursePilotsWounded"));
					}
				}
			}
		}
	}
	
	/// <summary>
	/// Counts wounded pilots in the player's list, skipping null slots.
	/// </summary>
	public static int GetWoundedPilotsCount(){
		int c = 0;
		foreach (Pilot pilot in Player.pilots) {
			if(pilot != null && pilot.IsWounded()){
				c++;
			}
		}
		return c;
	}
}
