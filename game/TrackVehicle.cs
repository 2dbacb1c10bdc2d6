using UnityEngine;

public class TrackVehicle : MonoBehaviour
{
    public Track track;
    public float speed = 5f;
    int next;

    // Drives towards the next point of the track, then on to the one after it, looping.
    public void Update()
    {
        if (track == null || track.transform.childCount == 0)
            return;
        Vector3 p = track.transform.GetChild(next % track.transform.childCount).position;
        Vector3 d = p - transform.position;
        float step = speed * Time.deltaTime;
        if (d.magnitude <= step)
        {
            transform.position = p;
            next = (next + 1) % track.transform.childCount;
            return;
        }
        transform.position += d.normalized * step;
        transform.LookAt(p);
    }
}
