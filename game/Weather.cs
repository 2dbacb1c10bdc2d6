using UnityEngine;

// Sits on the sun light; sun is its transform.
public class Weather : MonoBehaviour
{
    public static Transform sun;

    public void Awake()
    {
        sun = transform;
    }
}
