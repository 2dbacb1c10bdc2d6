using UnityEngine;

/// <summary>
/// A black screen cover: each scene with a Fade opens with a fade in, Out darkens it. The state is
/// static and follows Time.time.
/// </summary>
public class Fade : MonoBehaviour
{
    public float inTime = 1f;

    static float start;
    static float end;
    static bool fadingOut;

    public void OnEnable()
    {
        fadingOut = false;
        start = Time.time;
        end = start + inTime;
    }

    public static void Out(float seconds)
    {
        Debug.Log("+++ Fade.Out " + seconds);
        fadingOut = true;
        start = Time.time;
        end = start + seconds;
    }

    public static bool IsFadingIn()
    {
        return !fadingOut && Time.time >= start && Time.time < end;
    }

    public void Update()
    {
        // Cover alpha: rises to 1 while fading out, falls to 0 while fading in.
        float k = end > start ? Mathf.Clamp01((Time.time - start) / (end - start)) : 1f;
        Renderer r = GetComponent<Renderer>();
        if (r != null)
            r.material.SetColor("_Color", new Color(0, 0, 0, fadingOut ? k : 1f - k));
    }
}
