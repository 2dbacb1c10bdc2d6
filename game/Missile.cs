/*
 * A dropped bomb: SetupBomb places it and stores its velocity, party, owner and dive flag, and
 * Update then moves it along its fall each frame.
 */
using UnityEngine;

public class Missile : MonoBehaviour
{
    public Vector3 velocity;
    public eParty party;
    public GameObject owner;
    public bool diveMode;

    public void SetupBomb(Vector3 pos, Quaternion rot, Vector3 velocity, eParty party, GameObject owner, bool diveMode)
    {
        transform.position = pos;
        transform.rotation = rot;
        this.velocity = velocity;
        this.party = party;
        this.owner = owner;
        this.diveMode = diveMode;
    }

    // Falls freely: gravity adds to the velocity, which moves it.
    public void Update()
    {
        // Only the vertical speed changes. Horizontal speed stays constant, with no drag.
        velocity += new Vector3(0, -9.81f, 0) * Time.deltaTime;
        transform.position += velocity * Time.deltaTime;
    }
}
