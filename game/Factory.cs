using UnityEngine;

// Marks a vehicle as an objective factory (BaseVehicle.addFactory).
public class Factory : MonoBehaviour
{
}
