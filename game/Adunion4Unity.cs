/*
 * Wraps the Android ad and payment Java classes behind a lazily created singleton. The first read
 * of Instance runs Init, which looks up both classes and the current Unity activity and calls
 * their start-up methods. Init also creates the GameObjects that carry AdVedioCallBack and
 * AdPayCallback and registers each object's name with the Java side. Later calls forward ad, icon,
 * toast, share and charge requests through CallStatic, gate interstitials and banners on the NoAds
 * preference, and track the shown video icon for the touch checks. A daily-bonus timestamp is also
 * kept in PlayerPrefs.
 */
using UnityEngine;

public class Adunion4Unity
{
    private static Adunion4Unity mInstance;

    readonly string AndroidAdClassName = "com.sdkUnity.UnityApiAbsent";
    readonly string UnityPlayerName = "com.unity3d.player.UnityPlayer";
    readonly string AndroidPayClassName = "pay.unity.UnityPayAbsent";

    AndroidJavaClass mAndroidAdClass;
    AndroidJavaClass mAndroidPayClass;
    AndroidJavaObject mActivity;

    bool isShowVideoIcon = false;
    public string curIconName = string.Empty;
    public string curAdPosition = string.Empty;
    /// <summary>
    /// An entry's position in this array is the pay id that Pay(string) sends, so reordering
    /// entries changes which id each product gets.
    /// </summary>
    public static string[] skuArr = {
        "sku_warplanes_bombers_5",
        "sku_warplanes_bombers_12",
        "sku_warplanes_bombers_20",
        "sku_warplanes_fighters_5",
        "sku_warplanes_fighters_12",
        "sku_warplanes_fighters_20",
        "sku_warplanes_gold_200",
        "sku_warplanes_gold_500",
        "sku_warplanes_gold_1200",
        "sku_warplanes_gold_2800",
        "sku_warplanes_pack_1",
        "sku_warplanes_pack_2",
        "sku_warplanes_pack_3",
        "sku_warplanes_pack_4",
        "sku_warplanes_plane_ger_03",
        "sku_warplanes_plane_ger_04",
        "sku_warplanes_premium_3d",
        "sku_warplanes_premium_14d",
        "sku_warplanes_premium_1y",
        "sku_warplanes_remove_ads"
    };

    /// <summary>
    /// Creating the instance runs Init at once, so every member below sees the Java handles and the
    /// callback objects already set up.
    /// </summary>
    public static Adunion4Unity Instance
    {
        get
        {
            if (mInstance == null)
            {
                mInstance = new Adunion4Unity();
                mInstance.Init();
            }

            return mInstance;
        }

    }

    void Init()
    {
        if (null == mAndroidAdClass)
        {
            mAndroidAdClass = new AndroidJavaClass(AndroidAdClassName);
        }

        if (null == mAndroidPayClass)
        {
            mAndroidPayClass = new AndroidJavaClass(AndroidPayClassName);
        }

        if (null == mActivity)
        {
            AndroidJavaClass UnityPlayer = new AndroidJavaClass(UnityPlayerName);
            try
            {
                // The UnityPlayer wrapper is disposed in the finally block even if GetStatic
                // throws; only the activity reference is kept.
                mActivity = UnityPlayer.GetStatic<AndroidJavaObject>("currentActivity");
            }
            finally
            {
                if (UnityPlayer != null) UnityPlayer.Dispose();
            }
        }

        if (mAndroidAdClass != null && mActivity != null)
        {
            mAndroidAdClass.CallStatic("init", mActivity);
        }

        if (mAndroidPayClass != null && mActivity != null)
        {
            mAndroidPayClass.CallStatic("onCreate", mActivity);
        }

        // AddComponent runs Awake on the new component immediately, which sets
        // AdVedioCallBack.Instance; HiddenVideoIcon relies on that.
        GameObject AdObject = new GameObject();
        AdObject.name = "AdVedioCallBack";
        SetHandleName(AdObject.name);
        AdObject.AddComponent<AdVedioCallBack>();

        GameObject go = new GameObject();
        go.name = "PayCallback";

        if (mAndroidPayClass != null)
        {
            mAndroidPayClass.CallStatic("setHandleName", go.name);
        }

        go.AddComponent<AdPayCallback>();
    }

    void SetHandleName(string name)
    {
        mAndroidAdClass.CallStatic("setHandleName", mActivity, name);
    }

    /// <summary>
    /// Apart from the NoAds check, this only logs; CloseBanner and MoreGame likewise only log.
    /// </summary>
    public void ShowBanner(string position)
    {
        int noAd = PlayerPrefs.GetInt("NoAds", 0);

        if (noAd != 0)
            return;

        Debug.Log("+++ ShowBanner: " + position);
    }

    public void CloseBanner()
    {
        Debug.Log("+++ CloseBanner: ");
    }

    public void ShowFullScreenAd(string type)
    {
        //when have remove Ads, will not have jichang

        int noAd = PlayerPrefs.GetInt("NoAds", 0);
        if (noAd != 0)
            return;

        Debug.Log("+++ ShowFullScreenAd: " + type);
        mAndroidAdClass.CallStatic("showFullAd", mActivity, type);
    }

    /// <summary>
    /// Unlike full-screen ads, video ads are not gated by NoAds.
    /// </summary>
    public void ShowVideoAd(string type)
    {
        Debug.Log("+++ ShowVideoAd: " + type);
        mAndroidAdClass.CallStatic("showVideo", mActivity, type);
    }

    public void MoreGame()
    {
        Debug.Log("+++ MoreGame: ");
    }

    public void ExitGame()
    {
        if (mAndroidAdClass != null)
        {
            Debug.Log("+++ ExitGame: ");
            mAndroidAdClass.CallStatic("showExitDialog", mActivity, "Are you sure exit game?");
        }
    }

    public void Toast(string msg)
    {
        Debug.Log("+++ Show Toast:" + msg);
        mAndroidAdClass.CallStatic("showAlertDialog", msg);
    }

    /// <summary>
    /// The icon name and position are recorded so that LateUpdate's touch checks can act, and so
    /// that a hit can start the video for that position.
    /// </summary>
    public void ShowVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
    {
        Debug.Log("+++ ShowVideoIcon(): " + imgName);
        isShowVideoIcon = true;
        curIconName = imgName;
        curAdPosition = position;
        mAndroidAdClass.CallStatic("showVideoIcon", imgName, position, x, y, w, h, animation);
    }

    public void HiddenVideoIcon()
    {
        Debug.Log("+++ HiddenVideoIcon()");
        // Any pending delayed icon is cancelled first, so an icon queued for the next frame cannot
        // reappear after being hidden.
        AdVedioCallBack.Instance.CancelShowDelayIcon();
        isShowVideoIcon = false;
        mAndroidAdClass.CallStatic("hiddenVideoIcon");
    }

    public void HiddenLargeIcon()
    {
        Debug.Log("+++ HiddenLargeIcon");
        mAndroidAdClass.CallStatic("hiddenLargeIcon");
    }

    public bool IsBoundNewDay()
    {
        // 86400 is one day in seconds. For example, a stored value of 1000 with a current time of
        // 87401 gives 86401, which returns true. A key never set reads as 0, so the result is
        // true.
        return Adunion4Unity.Instance.GetFakeServerTime() - PlayerPrefs.GetInt("LastBonusTimeTicks", 0) > 86400L;
    }

    public long GetFakeServerTime()
    {
        System.DateTime startTime = new System.DateTime(1970, 1, 1, 0, 0, 0, 0);
        // Ticks count 100-nanosecond units, so dividing by 10,000,000 gives whole seconds since
        // 1970, measured from the device's local clock.
        return (System.DateTime.Now - startTime).Ticks / 10000000L;
    }

    public void SetBonusDay()
    {
        // The seconds are stored as an int because PlayerPrefs has no long setter.
        PlayerPrefs.SetInt("LastBonusTimeTicks", (int)Adunion4Unity.Instance.GetFakeServerTime());
    }

    #region 广告图标触发操作
    public bool CheckInVideoIconArea()
    {
        if (!isShowVideoIcon)
            return false;

        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            float x = Input.GetTouch(0).position.x;
            float y = Input.GetTouch(0).position.y;
            bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);

            Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + flag);
            return flag;
        }

        return false;
    }

    /// <summary>
    /// This returns false when no touch began this frame, so it is not simply the negation of
    /// CheckInVideoIconArea.
    /// </summary>
    public bool CheckNoInVideoIconArea()
    {
        if (!isShowVideoIcon)
        {
            return false;
        }

        if (Input.touchCount > 0 && Input.GetTouch(0).phase == TouchPhase.Began)
        {
            float x = Input.GetTouch(0).position.x;
            float y = Input.GetTouch(0).position.y;
            bool flag = mAndroidAdClass.CallStatic<bool>("checkVideoIconClick", x, y);

            Debug.Log("+++ CheckInVideoIconArea : x: " + x + " y: " + y + "flag: " + flag);
            return !flag;
        }

        return false;

    }
    #endregion

    public void ShareFB()
    {
        Debug.Log("+++ ShareFB");

        mAndroidAdClass.CallStatic("shareFb", mActivity);
    }

    //Just Test
    public static void Log(object msg)
    {
        // Adunion4Unity.Log and the two listing helpers below only write to the Unity log.
        Debug.Log(msg);
    }

    //Just Test
    public void LogComponentsName(GameObject go)
    {
        Component[] allComponets = go.GetComponents<Component>();
        string str = "+++ GameObject " + go.name + " has components as follow: ";

        foreach (Component com in allComponets)
        {
            str = str + "\n" + com.GetType();
        }

        Adunion4Unity.Log(str);
    }

    //Just Test
    public void LogGOsChildsName(GameObject go)
    {
        // GetComponentsInChildren includes the object's own Transform, so the list starts with the
        // object itself.
        Transform[] transforms = go.GetComponentsInChildren<Transform>();

        string str = "+++ GameObject " + go.name + " has childs as follow: ";

        foreach (Transform tran in transforms)
        {
            str = str + "\n" + tran.name;
        }

        Adunion4Unity.Log(str);
    }

    //Unity中计费, 根据传入sku后缀传不同的字符串进来
    public void Pay(string payStr)
    {
        // This is a linear match against skuArr. For example, "sku_warplanes_gold_500" gets pay id
        // 7, and an unmatched string falls back to 0, the same id as the first SKU.
        for (int i = 0; i < skuArr.Length; i++)
        {
            if (payStr.Equals(skuArr[i]))
            {
                Pay(i, payStr);
                return;
            }
        }

        //调用客户端初始化SDK预留的接口
        Pay(0, payStr);
    }

    public void Pay(int payid, string payStr)
    {
        if (mAndroidPayClass != null)
        {
            Debug.Log("+++ pay id: " + payid);
            Debug.Log("+++ pay Str: " + payStr);

            mAndroidPayClass.CallStatic("doCharge", payid, payStr);
        }
    }

    public void ShowVideoIcon()
    {
        ShowVideoIcon("doublereward_icon", "14", 0, 0, 0, 0, true);
    }

    public void ShowFakeLoading()
    {
        // This calls the Java side directly, leaving isShowVideoIcon and curIconName unchanged, so
        // LateUpdate's touch checks ignore this overlay.
        mAndroidAdClass.CallStatic("showVideoIcon", "LOADING", "14", 50, 50, 1280, 720, false);
    }
}
