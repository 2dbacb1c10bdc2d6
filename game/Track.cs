using UnityEngine;

// A closed path: its children, in order, are the points a TrackVehicle drives through.
public class Track : MonoBehaviour
{
}
