using UnityEngine;

public class GraphicQuality : MonoBehaviour
{
    // The cloud field of the scene (CloudArea sets it).
    public static GameObject clouds;
}
