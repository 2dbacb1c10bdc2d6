using UnityEngine;

/// <summary>
/// The scene's vehicle prefabs: one array per nation, indexed by eqType.
/// </summary>
public class ArmyManager : MonoBehaviour
{
    public static ArmyManager instance;

    public GameObject[] us;
    public GameObject[] en;
    public GameObject[] rus;
    public GameObject[] ger;
    public GameObject[] jap;

    public void Awake()
    {
        instance = this;
    }

    // The prefab of that kind for that nation, or null when the scene has none.
    public static GameObject Get(eNation n, eqType t)
    {
        if (!instance)
            return null;
        GameObject[] a = new GameObject[][] { instance.us, instance.en, instance.rus, instance.ger, instance.jap }[(int)n];
        if (a == null || (int)t >= a.Length)
            return null;
        return a[(int)t];
    }
}
