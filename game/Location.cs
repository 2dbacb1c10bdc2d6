using UnityEngine;

// Features of a mission location, matched against a campaign's requirements.
public class Location : MonoBehaviour
{
    public bool road;
    public bool bridge;
    public bool boats;
    public bool ships;
    public bool tanks;
    public bool town;
}
