/*
 * After waiting one frame, sends a player with no finished missions to nation selection; anyone
 * else gets a delayed plane icon and a full-screen ad before the base scene loads.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BaseLoader : MonoBehaviour
{
    public void Start()
    {
        StartCoroutine(StartYielded());
    }
    public IEnumerator StartYielded()
    {
        yield return null;

        if (Player.finishedMissions == 0)
            SceneManager.LoadScene("chooseNation");
        else
        {
            Debug.Log("+++ BaseLoader.StartYielded : " + Player.GetNationID());
            AdVedioCallBack.Instance.ShowDelayIcon(AdVedioCallBack.IconType.getPlane);
            AdsManager.ShowFullScreenAd();
            SceneManager.LoadScene("base");
        }
    }
}
