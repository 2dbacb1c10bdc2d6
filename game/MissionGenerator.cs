using UnityEngine;

/// <summary>
/// Joins the scene's campaigns, the nations' countries and the locations: choosing a campaign sets
/// the mission template, its location and the country, which BriefingGenerator and MissionCode read.
/// </summary>
public class MissionGenerator : MonoBehaviour
{
    public static MissionGenerator instance;

    public static int campaignID;
    public static int[] missionID = new int[7];
    public static int locationID;
    public static int countryID;
    public static MissionTemplate missionT;
    public static Country country;

    // Indexed by area type (the base's area type is the player's nation).
    public static Color[] townHue = {
        new Color(1f, 0.95f, 0.85f, 0.3f),
        new Color(0.9f, 1f, 0.9f, 0.3f),
        new Color(0.9f, 0.95f, 1f, 0.4f),
        new Color(1f, 1f, 0.9f, 0.3f),
        new Color(1f, 0.9f, 0.9f, 0.3f)
    };
    public static float townAADeleteMul = 1f;

    public CampaignTemplate[] campaigns;
    public NationCampaign[] nations;
    public Location[] locations;

    public void Awake()
    {
        instance = this;
    }

    public void InitFirstMission()
    {
        SetCampaign(0);
    }

    public void SetMissionType(int type)
    {
        SetCampaign(type);
    }

    public int GetBaseAreaType()
    {
        return Player.GetNation();
    }

    // Style 0 is the hangar's neutral look, so area types use styles 1 and up.
    public static int GetColorSetup(int areaType)
    {
        return 1 + areaType % 8;
    }

    public static int GetCampaignTypeExtraReward(int type)
    {
        return (type + 1) * 25 + Player.finishedMissions;
    }

    public static void SetCampaign(int i)
    {
        CampaignTemplate c = instance.campaigns[i];
        if (c.MissionsNum() == 0)
            c.LoadMissions();
        campaignID = i;
        missionT = c.GetMission(missionID[i] % c.MissionsNum());
        if (missionT.tasks == null)
            missionT.LoadTasks();

        // The mission's tasks become the campaign's location requirements.
        c.Clear();
        bool defend = false;
        foreach (TaskTemplate t in missionT.tasks)
        {
            switch (t.eType)
            {
                case eqType.truck: c.road = true; break;
                case eqType.tank: c.tanks = true; break;
                case eqType.boat: c.boats = true; break;
                case eqType.ship: c.ships = true; break;
                case eqType.bridge: c.bridge = true; break;
                case eqType.town: c.town = true; break;
            }
            defend |= t.type == 1 || t.eType == eqType.ourBase;
        }

        // A random location among those that fit; -1 when none does.
        int n = 0;
        int[] ok = new int[instance.locations.Length];
        for (int l = 0; l < ok.Length; l++)
            if (c.IsLocationOK(instance.locations[l]))
                ok[n++] = l;
        locationID = n > 0 ? ok[Random.Range(0, n)] : -1;

        NationCampaign nc = instance.nations[Player.GetNation()];
        country = defend ? nc.GetProtectCountry() : nc.GetAttackCountry();
        countryID = country.countryID;
        Debug.Log("+++ MissionGenerator.SetCampaign " + i + " mission " + missionT.name + " location " + locationID + " country " + country.countryName);
    }
}
