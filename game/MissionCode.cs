/*
 * On enable, fills its own TextMesh with a compact code of nation, finished missions, campaign,
 * that campaign's mission, location and country, such as "N1 FM3 C0 M2 L4 K1".
 */
using UnityEngine;

public class MissionCode : MonoBehaviour {

	void OnEnable()
	{
		string s = "N" + Player.GetNation()
			+ " FM" + Player.finishedMissions
			+ " C" + MissionGenerator.campaignID
			+ " M" + MissionGenerator.missionID[MissionGenerator.campaignID]
			+ " L" + MissionGenerator.locationID
			+ " K" + MissionGenerator.countryID;

		GetComponent<TextMesh>().text = s;
	}
}
