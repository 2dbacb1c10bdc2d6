/*
 * Sets the global time scale and remembers it. Physics transform auto-sync is turned on when the
 * scale is 0 and off while time runs. Pause asks for a delayed full-screen ad before stopping
 * time; UnPause restores scale 1.
 */
using UnityEngine;

public class PauseManager : MonoBehaviour {

    static float myTimeScale = 1.0f;

    public static void SetTimeScale(float scale)
    {
        Time.timeScale = scale;
        myTimeScale = scale;
        if (Time.timeScale > 0)
        {
            if (Physics.autoSyncTransforms == true)
                Physics.autoSyncTransforms = false;
        }
        else
        {
            if (Physics.autoSyncTransforms == false)
                Physics.autoSyncTransforms = true;
        }
    }
    void Pause()
    {
        AdVedioCallBack.Instance.ShowDelayFullScreen("11");
        SetTimeScale(0);
    }
    void UnPause()
    {
        SetTimeScale(1);
    }
    void Update()
    {

        if (Time.timeScale != myTimeScale)
        {
            //Time scale was changed elsewhere, probably Options menu, so hold on to that
        }
    }
}
