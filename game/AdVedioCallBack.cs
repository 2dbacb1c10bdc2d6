/*
 * Drives the rewarded-video icons and their rewards on Unity's side. Each frame LateUpdate asks
 * Adunion4Unity whether a new touch hit the shown icon. If it did, it starts the video for the
 * icon's stored ad position; if a touch lands outside a "pop" icon, it hides that icon. A
 * successful video result reaches handleResult, which runs the action last given to SetCallback.
 * The free-plane chains set that action to their reward methods, which advance per-nation
 * PlayerPrefs counters and grant a plane once a tier's count is met. Coroutines are started and
 * stopped by name so the cancel methods can reach them.
 */
using UnityEngine;
using System.Collections;
using System;

public class AdVedioCallBack : MonoBehaviour
{
    public enum IconType
    {
        doubleReward,
        quintupleReward,
        premiumMode,
        getPlane,
        silverCoins, //+1小银币
        levelUp, //升级升级
        allLevelUp, //升级所有飞机
    }
    System.Action callback;
    private static AdVedioCallBack mInstance;

    public static AdVedioCallBack Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdVedioCallBack Awake: ");
        mInstance = this;

        DontDestroyOnLoad(gameObject);
    }

    /// <summary>
    /// Only a result that parses to exactly 1 runs the callback. The callback stays set afterwards,
    /// so each later success calls it again until SetCallback replaces it.
    /// </summary>
    public void handleResult(string result)
    {
        Debug.Log("+++AdVedioCallBack handleResult: " + result);

        if (!string.IsNullOrEmpty(result))
        {
            int resultInt = int.Parse(result);

            if (resultInt == 1)
            {
                Debug.Log("+++AdVedioCallBack");

                if (callback != null)
                {
                    callback();
                }
            }
        }
    }

    public void SetCallback(System.Action action)
    {
        callback = action;
    }

    /// <summary>
    /// 插屏广告延迟展示
    /// </summary>
    /// <param name="adNumber">广告编号.</param>
    IEnumerator IEShowDelay(string adNumber)
    {
        float time = 0;
        Adunion4Unity.Instance.ShowFullScreenAd(adNumber);
        Debug.Log("+++ Show Delay Ad after " + time + " seconds");
        yield break;
    }

    /// <summary>
    /// Any pending IEShowDelay is stopped first, so at most one runs. The coroutine shows the ad
    /// during StartCoroutine itself, because StartCoroutine runs it up to its first yield before
    /// returning.
    /// </summary>
    public void ShowDelayFullScreen(string adNumber)
    {
        CancelPauseAd();
        Debug.Log("+++ void ShowDelayFullScreen(string adNumber)");
        StartCoroutine("IEShowDelay", adNumber);
    }

    public void CancelPauseAd()
    {
        Debug.Log("+++ void CancelPauseAd()");
        StopCoroutine("IEShowDelay");
    }

    /// <summary>
    /// Both checks read the same began-phase touch, and each asks the Java side separately about
    /// it. A hit starts the video for curAdPosition. A miss hides the icon only when its name
    /// contains "pop": "quintupleReward_pop" is hidden, "doublereward_icon" stays.
    /// </summary>
    public void LateUpdate()
    {
        if (Adunion4Unity.Instance.CheckInVideoIconArea())
        {
            Adunion4Unity.Instance.ShowVideoAd(Adunion4Unity.Instance.curAdPosition);
        }
        if (Adunion4Unity.Instance.CheckNoInVideoIconArea() && Adunion4Unity.Instance.curIconName.Contains("pop"))
        {
            Adunion4Unity.Instance.HiddenVideoIcon();
        }
    }

    /// <summary>
    /// The coroutine is started by name so that CancelShowDelayIcon, which HiddenVideoIcon also
    /// calls, can stop it before it shows anything.
    /// </summary>
    public void ShowDelayIcon(IconType type)
    {
        StartCoroutine("IEShowDelayIcon", type);
    }

    public void CancelShowDelayIcon()
    {
        StopCoroutine("IEShowDelayIcon");
    }

    IEnumerator IEShowDelayIcon(IconType type)
    {
        // This waits one frame, so a cancel in the same frame prevents the icon from appearing.
        yield return null;
        switch (type)
        {
            case IconType.silverCoins:
                Adunion4Unity.Instance.ShowVideoIcon("silverCoins_icon", "25", 20, 15, 246, 64, false);
                break;
            case IconType.doubleReward:
                Adunion4Unity.Instance.ShowVideoIcon("doublereward_icon", "20", 90, 90, 353, 158, false);
                break;
            case IconType.quintupleReward:
                Adunion4Unity.Instance.ShowVideoIcon("quintupleReward_pop", "21", 50, 50, 958, 525, false);
                break;
            case IconType.premiumMode:
                Adunion4Unity.Instance.ShowVideoIcon("premiumMode_icon", "22", 50, 99, 285, 67, false);
                break;
            case IconType.getPlane:
                // Only "EN", "RUS" and "GER" start a chain; any other nation ID shows no icon.
                switch (Player.GetNationID())
                {
                    case "EN":
                        ShowFreePlane0();
                        break;
                    case "RUS":
                        ShowFreePlane1();
                        break;
                    case "GER":
                        ShowFreePlane2();
                        break;
                }
                break;

            case IconType.levelUp:
                Adunion4Unity.Instance.ShowVideoIcon("LV+1", "27", 30, 86, 285, 67, false);
                break;

            case IconType.allLevelUp:
                Adunion4Unity.Instance.ShowVideoIcon("ALL+1", "27", 70, 15, 285, 67, false);
                break;

        }
    }



    //Free Planes


    #region Free Plane0

    public void ShowFreePlane0()
    {
        // There are three tiers, needing 1, 3 and 5 views, checked in order. The icon name joins
        // the tier prefix and its current count, so plane01 at 2 shows "freePlane012_pop". When
        // all tiers are complete, no icon is shown.
        int width = 794;
        int height = 510;
        
        if (plane00 < 1)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane00" + plane00 + "_pop", "28", 50, 50, width, height, false);
        }
        else if (plane01 < 3)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane01" + plane01 + "_pop", "28", 50, 50, width, height, false);
        }
        else if (plane02 < 5)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane02" + plane02 + "_pop", "28", 50, 50, width, height, false);
        }
        // The reward callback is set even when no icon was shown.
        SetCallback(VideoReward_plane0);
    }

    /// <summary>
    /// The tier counters live in PlayerPrefs, so progress survives restarts. A missing key reads as
    /// 0.
    /// </summary>
    public int plane00
    {
        set { PlayerPrefs.SetInt("free_Ef__Spitfire_V", value); }
        get { return PlayerPrefs.GetInt("free_Ef__Spitfire_V", 0); }
    }

    public int plane01
    {
        set { PlayerPrefs.SetInt("free_Ef__Meteor", value); }
        get { return PlayerPrefs.GetInt("free_Ef__Meteor", 0); }
    }

    public int plane02
    {
        set { PlayerPrefs.SetInt("free_Eb__Beaufighter", value); }
        get { return PlayerPrefs.GetInt("free_Eb__Beaufighter", 0); }
    }

    /// <summary>
    /// This advances only the first unfinished tier. Reaching the tier's target grants that plane
    /// and returns without showing another icon. Otherwise the icon is shown again with the new
    /// count. For example, plane01 goes from 1 to 2, which is below 3, so "freePlane012_pop" is
    /// shown.
    /// </summary>
    public void VideoReward_plane0()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        if (plane00 < 1)
        {
            plane00++;
            if (plane00 >= 1)
            {
                AddPlane("Ef__Spitfire_V", 100);
                return;
            }
        }
        else if (plane01 < 3)
        {
            plane01++;
            if (plane01 >= 3)
            {
                AddPlane("Ef__Meteor", 100);
                return;
            }
        }
        else if (plane02 < 5)
        {
            plane02++;
            if (plane02 >= 5)
            {
                AddPlane("Eb__Beaufighter", 100);
                return;
            }
        }
        // This is also reached when every tier is already complete; ShowFreePlane0 then only sets
        // the callback again.
        ShowFreePlane0();
    }
    #endregion

    #region Free Plane1
    /// <summary>
    /// This is the same chain as ShowFreePlane0, with its own PlayerPrefs keys and its own reward.
    /// </summary>
    public void ShowFreePlane1()
    {
        int width = 794;
        int height = 510;

        if (plane10 < 1)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane10" + plane10 + "_pop", "28", 50, 50, width, height, false);
        }
        else if (plane11 < 3)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane11" + plane11 + "_pop", "28", 50, 50, width, height, false);
        }
        else if (plane12 < 5)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane12" + plane12 + "_pop", "28", 50, 50, width, height, false);
        }
        SetCallback(VideoReward_plane1);
    }
    public int plane10
    {
        set { PlayerPrefs.SetInt("free_Rs__La_5FN", value); }
        get { return PlayerPrefs.GetInt("free_Rs__La_5FN", 0); }
    }

    public int plane11
    {
        set { PlayerPrefs.SetInt("free_Rs__IL2M", value); }
        get { return PlayerPrefs.GetInt("free_Rs__IL2M", 0); }
    }

    public int plane12
    {
        set { PlayerPrefs.SetInt("free_Rb__IL4", value); }
        get { return PlayerPrefs.GetInt("free_Rb__IL4", 0); }
    }

    /// <summary>
    /// This follows the flow of VideoReward_plane0; planes granted here get colorID 230.
    /// </summary>
    public void VideoReward_plane1()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        if (plane10 < 1)
        {
            plane10++;
            if (plane10 >= 1)
            {
                AddPlane("Rs__La_5FN", 230);
                return;
            }
        }
        else if (plane11 < 3)
        {
            plane11++;
            if (plane11 >= 3)
            {
                AddPlane("Rs__IL2M", 230);
                return;
            }
        }
        else if (plane12 < 5)
        {
            plane12++;
            if (plane12 >= 5)
            {
                AddPlane("Rb__IL4", 230);
                return;
            }
        }
        ShowFreePlane1();
    }
    #endregion

    #region Fre Plane2
    /// <summary>
    /// This is the same chain as ShowFreePlane0, with its own PlayerPrefs keys and its own reward.
    /// </summary>
    public void ShowFreePlane2()
    {
        int width = 794;
        int height = 510;

        if (plane20 < 1)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane20" + plane20 + "_pop", "28", 50, 50, width, height, false);
        }
        else if (plane21 < 3)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane21" + plane21 + "_pop", "28", 50, 50, width, height, false);
        }
        else if (plane22 < 5)
        {
            Adunion4Unity.Instance.ShowVideoIcon("freePlane22" + plane22 + "_pop", "28", 50, 50, width, height, false);
        }
        SetCallback(VideoReward_plane2);
    }

    public int plane20
    {
        set { PlayerPrefs.SetInt("free_Gb__Stuka", value); }
        get { return PlayerPrefs.GetInt("free_Gb__Stuka", 0); }
    }

    public int plane21
    {
        set { PlayerPrefs.SetInt("free_Gf__BF109_G6", value); }
        get { return PlayerPrefs.GetInt("free_Gf__BF109_G6", 0); }
    }

    public int plane22
    {
        set { PlayerPrefs.SetInt("free_Gb__He111", value); }
        get { return PlayerPrefs.GetInt("free_Gb__He111", 0); }
    }

    /// <summary>
    /// This follows the flow of VideoReward_plane0; planes granted here get colorID 300.
    /// </summary>
    public void VideoReward_plane2()
    {
        Adunion4Unity.Instance.HiddenVideoIcon();
        if (plane20 < 1)
        {
            plane20++;
            if (plane20 >= 1)
            {
                AddPlane("Gb__Stuka", 300);
                return;
            }
        }
        else if (plane21 < 3)
        {
            plane21++;
            if (plane21 >= 3)
            {
                AddPlane("Gf__BF109_G6", 300);
                return;
            }
        }
        else if (plane22 < 5)
        {
            plane22++;
            if (plane22 >= 5)
            {
                AddPlane("Gb__He111", 300);
                return;
            }
        }
        ShowFreePlane2();
    }
    #endregion

    /// <summary>
    /// Each granted plane raises the hangar count by one. A new PlayerPlane is built in the shared
    /// PlayerPlanes.playerPlane slot, given its prefab and colour, initialised for pilots, upgrades
    /// and HP, added to the player, and announced with a toast.
    /// </summary>
    public void AddPlane(string name, int colorID)
    {
        Player.structures[(int)eBuilding.hangar]++;
       
        PlayerPlanes.playerPlane = new PlayerPlane();
        PlayerPlanes.playerPlane.prefabID = name;
        PlayerPlanes.playerPlane.colorID = colorID;
        PlayerPlanes.playerPlane.InitPilots();
        PlayerPlanes.playerPlane.InitUpgrades();
        PlayerPlanes.playerPlane.InitHP();
        Player.AddPlayerPlane(PlayerPlanes.playerPlane);
        string msg = "Get " + name + " !";
        Adunion4Unity.Instance.Toast(msg);
    }
}
