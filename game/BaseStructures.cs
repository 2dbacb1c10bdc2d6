/*
 * Collects building objects into six per-type BArray lists and toggles them to match the player's
 * owned counts. Awake creates the lists, and BaseStructure instances register through Add. Start
 * waits four frames so registration is done before Apply runs, and Apply runs again after each
 * purchase. GetTotalBuildingsCount reports how many objects of a type registered, not how many are
 * owned.
 */
using UnityEngine;
using System.Collections;
using System;

[Serializable]
public class BArray
{
    public eBuilding type;
    public GameObject[] data;
    public int num;

    public void Add(GameObject p)
    {
        if (data == null)
        {
            data = new GameObject[32];
            num = 0;
        }

        // The array is created with room for 32 objects per building type.
        data[num++] = p;
    }
    public void Apply()
    {
        int c = Player.GetBuildingsCount((int)type);

        // The first c registered objects are shown and the rest hidden, so with c = 2 of 5 only
        // indices 0 and 1 stay active.
        for (int i = 0; i < num; i++)
            if (data[i] != null)
                data[i].SetActive(i < c);
    }
}

public class BaseStructures : MonoBehaviour
{
    public GameObject[] hangars;
    public GameObject[] workshops;
    public GameObject[] tents;
    public GameObject[] fuelTanks;
    public GameObject[] baloons;
    public GameObject[] AA;

    public static BArray[] data;

    public void Awake()
    {
        data = new BArray[6];

        for (int i = 0; i < data.Length; ++i)
        {
            data[i] = new BArray();
            data[i].type = (eBuilding)i;
        }
    }
    public IEnumerator Start()
    {
        yield return null;
        yield return null;
        yield return null;
        yield return null;

        Apply();
    }

    public static void Add(eBuilding t, GameObject p)
    {
        data[(int)t].Add(p);
    }
    public static void Apply()
    {
        foreach (BArray a in data)
            a.Apply();
    }
    public static int GetTotalBuildingsCount(eBuilding t)
    {
        if (data == null) return 0;

        return data[(int)t].num;
    }
}
