/*
 * Orbit camera that trails its target at a fixed offset. Zoom input changes its scale, and drag
 * input rotates it with the pitch limited. Whenever the view turns, it sends the target the world
 * axis the camera faces through an UpdateDir message.
 */
using UnityEngine;

public class CameraFollow : MonoBehaviour
{
    public float zoom = 1f;

    public Transform target;
    Vector3 offset = Vector3.up * 4f;
    Vector3 dir;

    public void Start()
    {
        transform.position = target.position + offset;

        Vector3 r = transform.localEulerAngles;
        r.x = 40;
        transform.localEulerAngles = r;

        UpdateDir();
    }

    public void Update()
    {
        if (MUI_Input.zoom)
        {
            // Zoom input is subtracted and the result clamped to 1–3, then applied as a uniform
            // scale.
            zoom = Mathf.Clamp(zoom - MUI_Input.zoomVal, 1, 3);
            transform.localScale = new Vector3(zoom, zoom, zoom);
        }

        if (MUI_Input.drag)
        {
            transform.Rotate(0, MUI_Input.vDrag.x, 0, Space.World);
            transform.Rotate(-MUI_Input.vDrag.y, 0, 0, Space.Self);

            Vector3 r = transform.localEulerAngles;
            // Pitch is kept between 10 and 60 degrees, taken into -180 to 180 first.
            if (r.x > 180) r.x -= 360;
            r.x = Mathf.Clamp(r.x, 10, 60);
            transform.localEulerAngles = r;

            UpdateDir();
        }

        // Covers 3 × deltaTime of the remaining gap each frame, so the camera eases toward the
        // target.
        transform.position = Vector3.Lerp(transform.position, target.position + offset, Time.deltaTime * 3f);
    }

    public void UpdateDir()
    {
        Vector3 f = transform.forward;
        f.y = 0;
        f = f.normalized;

        // Snaps the flat forward direction to the nearest world axis; 0.71 is about cos 45°.
        // Outside the ±x cones, the sign of right on x picks the axis: for example, facing +z puts
        // right on +x, giving (0,0,1).
        float dot = Vector3.Dot(f, new Vector3(1, 0, 0));
        if (dot > 0.71f)
            dir = new Vector3(1, 0, 0);
        else
            if (dot < -0.71f)
                dir = new Vector3(-1, 0, 0);
            else if (Vector3.Dot(transform.right, new Vector3(1, 0, 0)) > 0)
                dir = new Vector3(0, 0, 1);
            else
                dir = new Vector3(0, 0, -1);

        target.gameObject.SendMessage("UpdateDir", dir);
    }
}
