/*
 * On enable, hides the renderer and mesh collider when the current plane body blocks the front or
 * side decal that this object is flagged for.
 */
using UnityEngine;

public class BlockFrontDecal : MonoBehaviour
{
    public bool front;
    public bool side;

    void OnEnable()
    {
        if (front)
            Show(!PlayerPlanes.planeBody.blockFrontDecal);

        if (side)
            Show(!PlayerPlanes.planeBody.blockSideDecal);
    }
    void Show(bool b)
    {
        GetComponent<Renderer>().enabled = b;
        GetComponent<MeshCollider>().enabled = b;
    }
}
