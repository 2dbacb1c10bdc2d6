/*
 * Holds a country's id and name, which MissionGenerator reads when choosing a campaign.
 */
using UnityEngine;

public class Country : MonoBehaviour
{
    public int countryID;
    public string countryName;
}
