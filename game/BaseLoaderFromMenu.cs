/*
 * Either loads the base scene for a returning player or plays the first-mission intro. The intro
 * sets three MUI_data flags and puts the nation's localized intro text on every TextMesh. It then
 * waits, plays the radio intro when the radio language is EN, RU or DE, sends InitFirstMission and
 * shows the start button. StartNow loads the mission scene.
 */
using UnityEngine;
using System.Collections;
using UnityEngine.SceneManagement;

public class BaseLoaderFromMenu : MonoBehaviour
{
    /// <summary>
    /// Indexed by Player.GetNation(), so the nation index must stay below 5; each name is also a
    /// translation key once prefixed with t_.
    /// </summary>
    public static string[] intro = {
        "IntroUS",
        "IntroEN",
        "IntroRUS",
        "IntroGER",
        "IntroJAP"
    };

    public TextMesh[] tm;
    public GameObject startButton;
    public GameObject hint;

    public void Awake()
    {
        startButton.SetActive(false);
        tm[0].gameObject.SetActive(false);
    }
    public void Start()
    {
        foreach (TextMesh tmp in tm)
            if (tmp != null)
                tmp.text = string.Empty;

        if (Player.finishedMissions == 0)
            StartCoroutine(StartFirstMission());
        else
            SceneManager.LoadScene("base");
    }

    public IEnumerator StartFirstMission()
    {
        MUI_data.Set(3, false);
        MUI_data.Set(2, false);
        MUI_data.Set(1, true);

        string txt = Trl.Get("t_" + intro[Player.GetNation()]);
        tm[0].gameObject.SetActive(true);

        for (int i = 0; i < tm.Length; i++)
            if (tm[i] != null)
                tm[i].text = txt;

        yield return new WaitForSeconds(1.5f);

        if (Radio.GetRadioDir() == "EN" || Radio.GetRadioDir() == "RU" || Radio.GetRadioDir() == "DE")
        {
            Radio.MessageI(intro[Player.GetNation()]);
            yield return new WaitForSeconds(1.5f);
        }

        gameObject.SendMessage("InitFirstMission");
        startButton.SetActive(true);
        MUI_data.Save();
    }
    public void StartNow()
    {
        SceneManager.LoadScene("mission");
    }
}
