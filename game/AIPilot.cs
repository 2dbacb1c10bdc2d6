using UnityEngine;

public class AIPilot : MonoBehaviour
{
    // Layers the ground is on (Unity's default layer).
    public static int groundLayerMask = 1;
}
