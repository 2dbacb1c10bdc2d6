/*
 * Receives purchase results as comma-separated text. On success it stores the ad-free flag in
 * PlayerPrefs and hands the text field once to the action set through SetCallback. Awake publishes
 * the instance through a static property and keeps the object across scene loads.
 */
using UnityEngine;

public class AdPayCallback : MonoBehaviour
{
    System.Action<string> callback_Str;
    private static AdPayCallback mInstance;

    public static AdPayCallback Instance
    {
        get
        {
            return mInstance;
        }
    }

    void Awake()
    {
        Debug.Log("+++AdPayCallback Awake: ");
        mInstance = this;

        DontDestroyOnLoad(gameObject);
    }

    public void handleResult(string result)
    {
        Debug.Log("+++AdPayCallback handleResult: " + result);

        if (!string.IsNullOrEmpty(result))
        {
            string[] ss = result.Split(',');

            // Only a first field of "1" acts. For example, "1,19,abc" sets NoAds and calls the
            // callback with "abc".
            if (ss[0].Equals("1"))
            {
                Debug.Log("+++AdPayCallback payid : " + ss[1]);
                Debug.Log("+++AdPayCallback payStr : " + ss[2]);

                CheckADFree(int.Parse(ss[1]));

                if (callback_Str != null)
                {
                    callback_Str(ss[2]);
                    // The callback is cleared after one use, so each SetCallback serves a single
                    // purchase.
                    callback_Str = null;
                }
            }
        }
    }
    
    public void SetCallback(System.Action<string> action)
    {
        callback_Str = action;
    }

    /// <summary>
    /// 19 is the index of "sku_warplanes_remove_ads" in Adunion4Unity.skuArr, which is the index
    /// Pay(string) sends as pay id. NoAds set to 1 makes ShowBanner and ShowFullScreenAd return
    /// early.
    /// </summary>
    public void CheckADFree(int payID)
    {
        // ad free
        if (payID == 19)
        {
            PlayerPrefs.SetInt("NoAds", 1);
        }
    }
}
