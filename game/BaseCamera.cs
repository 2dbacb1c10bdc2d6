using UnityEngine;

/// <summary>
/// The base's camera: it looks at a target from a distance; while no window holds a lock, the
/// touches zoom it between zoomMin and zoomMax (not in the hangar).
/// </summary>
public class BaseCamera : MonoBehaviour
{
    public static BaseCamera instance;
    public static float zoomMax = 200;
    public static float zoomMin = 70;

    static Transform target;
    static float distance;
    static int cameraLock;

    public void Awake()
    {
        instance = this;
    }

    public static void LookAtPlane(Transform t, float dist)
    {
        target = t;
        distance = dist;
    }

    // Puts the camera on its view at once instead of easing there.
    public static void UpdateViewParams()
    {
        if (instance == null || target == null)
            return;
        instance.transform.position = target.position - instance.transform.forward * distance;
    }

    public static void IncreaseCameraLock()
    {
        cameraLock++;
    }

    public static void DecreaseCameraLock()
    {
        if (cameraLock > 0)
            cameraLock--;
    }

    public void LateUpdate()
    {
        if (target == null)
            return;
        if (cameraLock == 0 && MUI_Input.zoom && !BaseMenu.hangarView)
            distance = Mathf.Clamp(distance - MUI_Input.zoomVal * 10f, zoomMin, zoomMax);
        transform.position = Vector3.Lerp(transform.position, target.position - transform.forward * distance, Time.deltaTime * 3f);
    }
}
