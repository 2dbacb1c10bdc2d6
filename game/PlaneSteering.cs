using UnityEngine;

// Sits on the plane the player flies; there is none in the base.
public class PlaneSteering : MonoBehaviour
{
    static PlaneBody plane;

    public static PlaneBody GetPlane()
    {
        return plane;
    }

    public void OnEnable()
    {
        plane = GetComponent<PlaneBody>();
    }

    public void OnDisable()
    {
        if (plane == GetComponent<PlaneBody>())
            plane = null;
    }
}
