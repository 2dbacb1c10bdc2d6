using UnityEngine;

/// <summary>
/// The scene's missile prefabs (each with a Missile) and the dummies shown in the bays, both
/// indexed by eMissile.
/// </summary>
public class MissileManager : MonoBehaviour
{
    public static MissileManager instance;

    public GameObject[] missiles;
    public GameObject[] dummies;

    public void Awake()
    {
        instance = this;
    }

    static GameObject Prefab(GameObject[] a, eMissile t)
    {
        if (a == null || (int)t >= a.Length)
            return null;
        return a[(int)t];
    }

    // A new missile of that type, or null when the scene has no prefab for it.
    public static Missile Get(eMissile t)
    {
        GameObject p = Prefab(instance ? instance.missiles : null, t);
        if (p == null)
            return null;
        return Instantiate(p).GetComponent<Missile>();
    }

    public static GameObject GetDummy(eMissile t)
    {
        return Prefab(instance ? instance.dummies : null, t);
    }
}
