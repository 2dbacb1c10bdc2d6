/*
 * Loads the BaseLocation prefab from Resources, or null when it is missing or not a GameObject.
 */
using UnityEngine;

public class BaseLocation : MonoBehaviour
{
    public static GameObject GetBaseLocationPrefab()
    {
        return Resources.Load("BaseLocation") as GameObject;
    }
}
