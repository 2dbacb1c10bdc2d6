using UnityEngine;

// Sits on the camera that follows the plane; t is its transform.
public class PlaneCamera : MonoBehaviour
{
    public static Transform t;

    public void Awake()
    {
        t = transform;
    }
}
