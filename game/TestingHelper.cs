/*
 * Makes the last awakened instance reachable statically and holds one flag.
 */
using UnityEngine;

public class TestingHelper : MonoBehaviour
{
    public static TestingHelper instance;
    public bool dontUseColorSetup;

    public void Awake()
    {
        instance = this;
    }
}
