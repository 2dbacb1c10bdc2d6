/*
 * Spawns the vehicle prefab of the player's nation for this marker's equipment type. Initialize
 * first waits until mission parameters, icons and structures have finished being created. It then
 * instantiates the prefab at the marker and sends it party, objective and position messages. It
 * adds Factory or TrackVehicle when configured. In a mission the marker is destroyed afterwards;
 * otherwise the vehicle is parented to it and the marker's renderer is hidden.
 */
using UnityEngine;
using System.Collections;

public class BaseVehicle : MonoBehaviour
{
    public eqType type;
    public Track track;
    public bool addFactory = false;
    public bool initialized;

    public void OnEnable()
    {
        StartCoroutine(Initialize());
    }
    public IEnumerator Initialize()
    {
        while (Mission.missionParametersCreating)
            yield return null;

        while (Mission.missionIconsCreating)
            yield return null;

        while (Mission.missionStructuresCreating)
            yield return null;

        // OnEnable starts this coroutine on every enable, so the flag keeps a re-enable from
        // spawning a second vehicle.
        if (!initialized)
        {
            initialized = true;
            transform.localScale = new Vector3(1f, 1f, 1f);

            eParty party = eParty.friend;
            GameObject prefab = ArmyManager.Get((eNation)Player.GetNation(), type);

            if (prefab != null)
            {
                GameObject vehicle = Instantiate(prefab, transform.position, transform.rotation);
                vehicle.SendMessage("SetParty", party);

                if (addFactory)
                {
                    vehicle.SendMessage("SetObjective", true);
                    vehicle.AddComponent<Factory>();
                }
                else
                    vehicle.SendMessage("SetObjective", false);
                vehicle.SendMessage("DestroyRoadVechicle", SendMessageOptions.DontRequireReceiver);
                vehicle.SendMessage("RestorePositionOnMission", SendMessageOptions.DontRequireReceiver);

                if (track != null)
                {
                    TrackVehicle t = vehicle.AddComponent<TrackVehicle>();
                    t.track = track;
                }

                if (!Mission.on)
                    vehicle.transform.parent = transform;
            }

            if (Mission.on)
                Destroy(gameObject);
            else
                GetComponent<Renderer>().enabled = false;
        }
    }
}
