/*
 * Exposes a campaign's attack and defend regions as Country components. The first defend region is
 * treated as the player's own country. The single getters pick uniformly at random from one list.
 * The array getters return every region's Country in list order.
 */
using UnityEngine;

public class NationCampaign : MonoBehaviour {
	
	public GameObject[] attackRegions;
	public GameObject[] defendRegions;

	public Country GetOurCountry(){
		return defendRegions[0].GetComponent<Country>();
	}

	public Country[] GetOurCounties(){
		return new Country[] { defendRegions[0].GetComponent<Country>() };
	}
	public Country GetAttackCountry(){
		return attackRegions[Random.Range(0, attackRegions.Length)].GetComponent<Country>();
	}
	public Country[] GetAttackCountries(){
		Country[] countries = new Country[attackRegions.Length];
		for(int i=0; i<countries.Length; i++){
			countries[i] = attackRegions[i].GetComponent<Country>();
		}
		return countries;
		}
	public Country GetProtectCountry(){
		return defendRegions[Random.Range(0, defendRegions.Length)].GetComponent<Country>();
	}
	public Country[] GetProtectCountries(){
		Country[] countries = new Country[defendRegions.Length];
		for(int i=0; i<countries.Length; i++){
			countries[i] = defendRegions[i].GetComponent<Country>();
		}
		return countries;
	}

	public Country GetCountryByID(int id){
		foreach(GameObject go in defendRegions) {
			if (go.GetComponent<Country>().countryID == id){
				return go.GetComponent<Country>();
			}
		}
		foreach(GameObject go in attackRegions){
			if(go.GetComponent<Country>().countryID == id){
				return go.GetComponent<Country>();
			}
		}
		// Defend regions are searched before attack regions. An id found in neither list falls
		// back to the first defend region rather than null.
		return  defendRegions[0].GetComponent<Country>();
		
	}
}
