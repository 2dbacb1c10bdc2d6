/*
 * Keeps shared counters in BaseCamera and BaseMenu balanced while a window is active. Enabling
 * increments the camera lock, the booster and utility hide counts as configured, and the
 * open-window count. Disabling decrements the same ones, so the flags must not change while the
 * window is enabled.
 */
using UnityEngine;

public class BaseWindow : MonoBehaviour
{
    public bool lockCamera = true;
    public bool hideBoostersButtons = true;
    public bool hideUtilsButtons = true;

    public void OnEnable()
    {
        Debug.Log("+++ BaseWindow.OnEnable");

        if (lockCamera)
            BaseCamera.IncreaseCameraLock();

        if (hideBoostersButtons)
            BaseMenu.IncreaseHideBoostersButtons();

        if (hideUtilsButtons)
            BaseMenu.IncreaseHideUtilsButtons();

        BaseMenu.IncreaseOpenedBaseWindows();
    }
    public void OnDisable()
    {
        Debug.Log("+++ BaseWindow.OnDisable");

        if (lockCamera)
            BaseCamera.DecreaseCameraLock();

        if (hideBoostersButtons)
            BaseMenu.DecreaseHideBoostersButtons();

        if (hideUtilsButtons)
            BaseMenu.DecreaseHideUtilsButtons();

        BaseMenu.DecreaseOpenedBaseWindows();
    }
}
