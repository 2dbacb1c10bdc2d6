/*
 * Counts scene instances of each building type in a shared static array. During a mission it
 * destroys every instance beyond the player's owned count, and outside a mission each instance
 * registers with BaseStructures.
 */
using UnityEngine;

public class BaseStructure : MonoBehaviour
{
    public eBuilding type;

    public static int[] data;

    public void Awake()
    {
        Reset();
    }
    public void Start()
    {
        if (Mission.on && CanDestroy(type))
            Destroy(gameObject);
        else
            BaseStructures.Add(type, gameObject);
    }
    
    public static bool CanDestroy(eBuilding t)
    {
        data[(int)t]++;
        return data[(int)t] > Player.GetBuildingsCount((int)t);
    }
    public static void Reset()
    {
        data = new int[6];

        for (int i = 0; i < 6; ++i)
            data[i] = 0;
    }
}
