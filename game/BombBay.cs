/*
 * Manages a plane's bombs. LoadBombs applies a Loadout entry (bomb type, bomb and rocket counts,
 * hook model) to this bay and to any TorpedoBay or RocketBay on the same object. FillBombs then
 * shows dummy bombs in the slots. DropBomb spends one bomb per delay interval, removes a dummy and
 * launches a missile taken from MissileManager. Start refills the dummies after three frames, and
 * Reload reapplies the last accepted loadout.
 */
using UnityEngine;
using System.Collections;

[System.Serializable]
public class Loadout
{
    public eMissile bombType = eMissile.bombMed;
    public int bombs = 5;
    public int rockets;
    public GameObject hookObject;
}

public class BombBay : MonoBehaviour
{
    /// <summary>
    /// Lookup from an index to a bomb type; the fifth entry is the torpedo.
    /// </summary>
    public static eMissile[] bType = new eMissile[5]
    {
        eMissile.bombSmall,
        eMissile.bombMed,
        eMissile.bombBig,
        eMissile.bombHuge,
        eMissile.torpedo
    };

    public eMissile bombType = eMissile.bombMed;
    public int bombs = 5;
    public float delay = 1f;
    public int kg = 500;
    public bool diveBomber;
    public Loadout[] loadout;
    /// <summary>
    /// Stays -1 until LoadBombs accepts an id. Reload at -1 changes nothing, because LoadBombs
    /// rejects negative ids.
    /// </summary>
    int loadoutID = -1;
    public Transform[] slots;
    GameObject[] dummies;
    /// <summary>
    /// Earliest Time.time at which the next drop is allowed.
    /// </summary>
    float time;

    PlaneBody plane;
    Hull hull;


    /// <summary>
    /// Bomb count after the last LoadBombs. It is 0 for torpedo loadouts, so NeedReload and
    /// HasMaxBombs stay false for them.
    /// </summary>
    int maxBombs = 0;

    public IEnumerator Start()
    {
        yield return null;
        yield return null;
        yield return null;
        FillBombs();
    }

    public void Reload()
    {
        LoadBombs(loadoutID);
    }

    public bool NeedReload()
    {
        return (bombs == 0 && maxBombs > 0);
    }

    public bool HasMaxBombs()
    {
        return (maxBombs > 0);
    }

    public void LoadBombs(int id)
    {
        // An out-of-range or null entry leaves all state, including loadoutID, unchanged.
        if (id < 0 || id >= loadout.Length || loadout[id] == null)
            return;
        loadoutID = id;

        TorpedoBay torpedoBay = GetComponent<TorpedoBay>();
        RocketBay rocketBay = GetComponent<RocketBay>();

        foreach (var l in loadout)
            if (l != null && l.hookObject != null)
                l.hookObject.SetActive(false);
        if (loadout[id].hookObject != null)
            loadout[id].hookObject.SetActive(true);


        bombType = loadout[id].bombType;
        if (rocketBay != null)
            rocketBay.rockets = loadout[id].rockets;
        bombs = loadout[id].bombs;


        // During a mission, while finishedMissions is below 1, the loadout carries no bombs.
        if (Mission.on && Player.finishedMissions < 1)
            bombs = 0;


        // Torpedo loadouts pass their count to the TorpedoBay and keep 0 bombs here. For example,
        // a torpedo loadout with 2 gives torpedos 2, bombs 0 and maxBombs 0. Other loadouts set
        // the TorpedoBay to 0.
        if (bombType == eMissile.torpedo)
        {
            if (torpedoBay != null)
            {
                torpedoBay.torpedos = bombs;
                torpedoBay.Fill();
            }
            else
                Debug.LogError("Bomb loudout has torpedos but there is no torpedo bay on the plane");
            bombs = 0;
        }
        else
        { //0 in other case
            if (torpedoBay != null)
            {
                torpedoBay.torpedos = 0;
                torpedoBay.Fill();
            }
        }

        maxBombs = bombs;

        FillBombs();
    }

    public void FillBombs()
    {
        // Old dummies are destroyed first so a refill does not stack copies.
        if (dummies != null)
        {
            foreach (GameObject dummy in dummies)
                if (dummy != null)
                    Destroy(dummy);
            dummies = null;
        }

        if (slots == null || slots.Length == 0)
            return;

        GameObject d = MissileManager.GetDummy(bombType);
        if (d == null)
            return;

        dummies = new GameObject[slots.Length];

        // With more than one bomb, slot 0 stays empty. For example, 3 bombs in 5 slots fill slots
        // 1 to 3, a single bomb fills slot 0, and 5 bombs in 4 slots fill only slots 1 to 3.
        int start = 0;
        if (bombs > 1)
            start = 1; //Center is empty

        for (int i = start; i < slots.Length && i < (bombs + start); i++)
            if (slots[i] != null)
            {
                dummies[i] = Instantiate(d, slots[i].position, slots[i].rotation);
                dummies[i].transform.parent = slots[i];
                dummies[i].transform.localPosition = d.transform.localPosition;
            }
    }

    public bool HasBombs()
    {
        return bombs > 0;
    }

    public bool DropBomb()
    {
        return DropBomb(false);
    }

    public bool DropBomb(bool diveMode)
    {
        if (hull == null)
            hull = Hull.Get(transform);

        if (plane == null)
            plane = GetComponent<PlaneBody>();

        // Refuses to drop when there is no PlaneBody, no bomb is left, or the delay has not
        // passed.
        if (plane == null || bombs < 1 || time > Time.time)
            return false;

        Missile m = MissileManager.Get(bombType);
        // If MissileManager returns no missile, no bomb is spent and false is returned.
        if (m != null)
        {
            time = Time.time + delay;
            bombs--;


            // Removes the first remaining dummy once the count falls below the number of slots
            // that FillBombs uses (the centre stays empty when there is more than one).
            if (dummies != null && bombs < Mathf.Max(1, dummies.Length - 1))
            {
                foreach (var dummy in dummies)
                    if (dummy != null)
                    {
                        Destroy(dummy);
                        break;
                    }
            }

            // The bomb starts with the plane's forward velocity and the hull's party, and this
            // object is passed as its owner.
            m.SetupBomb(transform.position, transform.rotation, transform.forward * plane.speed, hull.party, gameObject, diveMode);
            SoundManager.Play(eSoundFX.bomb_spawn, m.gameObject);
            // The radio message plays only for the plane the player steers.
            if (plane == PlaneSteering.GetPlane())
                Radio.Message(eRadio.bombDropped);
            return true;
        }

        return false;
    }
}
