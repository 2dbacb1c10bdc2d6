/*
 * Before the briefing opens, this checks that the planes need at least one unit of fuel and that
 * the player's fuel covers that amount. If a check fails, it plays a radio message, shows a
 * message box and deactivates itself. Otherwise a coroutine shows the generated briefing text,
 * waits until that box closes, then reveals the window.
 */
using UnityEngine;
using System.Collections;
using Rewired;


public class MenuBriefing : MonoBehaviour
{

    public GameObject windowShow;
    public TextMesh textTokens;

    public void OnEnable()
    {
        if (windowShow != null)
            windowShow.SetActive(false);

        if (Player.GetFuelAmountForPlanes() < 1)
        {
            Radio.MessageBase("NoPlanesForFly");
            MessageBox.Show(Trl.Get("t_NoPlanesForFly"));
            gameObject.SetActive(false);
            return;
        }

        // This is the shortfall between the fuel the planes need and the fuel owned: needing 5
        // with 3 owned gives 2, which appears in the message.
        int needFuel = Player.GetFuelAmountForPlanes() - Player.GetFuel();
        if (needFuel > 0)
        {
            Radio.MessageBase("NoFuelForPlanes");
            MessageBox.Show(Trl.GetFormat("t_NoFuelForPlanes", "" + needFuel));
            gameObject.SetActive(false);
            return;
        }

        StartCoroutine(StartBriefing());
    }

    public IEnumerator StartBriefing()
    {
        var s = BriefingGenerator.GetBriefing();
        if (s != null && s != string.Empty)
        {
            MessageBox.Show(s);
            // Polled once per frame, so the window only appears after the briefing box is
            // dismissed.
            while (MessageBox.IsOpen())
                yield return null;
        }
        if (windowShow != null)
            windowShow.SetActive(true);

        if (Platform.paidGame && textTokens != null)
        {
            textTokens.text = Trl.Get("tMissionTokens_paid");
            textTokens.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
        }
    }
}
