/*
 * Holds a campaign's mission objects and flags for the location features it needs. IsLocationOK
 * rejects a location that lacks any required feature. LoadMissions gathers the MissionTemplate
 * children and tells each one to load its tasks.
 */
using UnityEngine;

public class CampaignTemplate : MonoBehaviour
{
    public GameObject[] missions;

    [HideInInspector]
    public bool road = false;
    [HideInInspector]
    public bool bridge = false;
    [HideInInspector]
    public bool boats = false;
    [HideInInspector]
    public bool ships = false;
    [HideInInspector]
    public bool tanks = false;
    [HideInInspector]
    public bool town = false;
    [HideInInspector]
    public bool ourBase = false;

    public int MissionsNum()
    {
        if (missions == null)
            return 0;
        return missions.Length;
    }

    public MissionTemplate GetMission(int i)
    {
        // There is no bounds check, so i must be below MissionsNum().
        return missions[i].GetComponent<MissionTemplate>();
    }

    public bool IsLocationOK(Location l)
    {
        if (road && !l.road)
            return false;
        if (bridge && !l.bridge)
            return false;
        if (boats && !l.boats)
            return false;
        if (ships && !l.ships)
            return false;
        if (tanks && !l.tanks)
            return false;
        if (town && !l.town)
            return false;
        return true;
    }

    public void Clear()
    {
        road = false;
        bridge = false;
        boats = false;
        ships = false;
        tanks = false;
        town = false;
    }

    public void LoadMissions()
    {
        // The first pass counts the matching children so the array can be sized exactly. With no
        // matching child, the existing missions array is kept.
        int n = 0;
        foreach (Transform child in transform)
            if (child != null && child.GetComponent<MissionTemplate>() != null)
                n++;
        if (n < 1)
            return;

        missions = new GameObject[n];
        n = 0;
        foreach (Transform child in transform)
            if (child != null && child.GetComponent<MissionTemplate>() != null)
            {
                missions[n++] = child.gameObject;
                // Each mission receives LoadTasks right after it is stored, in child order.
                child.gameObject.SendMessage("LoadTasks");
            }
    }
}
