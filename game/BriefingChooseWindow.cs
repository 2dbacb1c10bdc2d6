/*
 * Decides which mission choice the window offers when it opens. With fewer than three finished
 * missions, or on every seventh, it sets a fixed campaign and goes straight to the next window.
 * Otherwise it fills the reward labels, shows the premium button or its info panel, and hides the
 * test buttons. SetMissionType passes the chosen type to MissionGenerator and moves on.
 */
using UnityEngine;

public class BriefingChooseWindow : MonoBehaviour
{
    public GameObject nextWindow;
    public GameObject premiumButton;
    public GameObject premiumInfo;
    public TextMesh[] missionTypeRewards;
    public TextMesh textLabelPremium;

    public GameObject[] testCountryButtons;
    public GameObject[] testLocationButtons;

    private void OnEnable()
    {
        if (Platform.paidGame)
        {
            textLabelPremium.text = Trl.Get("tPremiumMission_paid");
            textLabelPremium.gameObject.SendMessage("TextChanged");
        }

        if (Player.finishedMissions < 3)
        {
            MissionGenerator.SetCampaign(0);
            nextWindow.SetActive(true);
            gameObject.SetActive(false);
            return;
        }
        // This runs after the first branch, so 0 never reaches it; 7, 14 and 21 finished missions
        // take campaign 1.
        if (Player.finishedMissions % 7 == 0)
        {
            MissionGenerator.SetCampaign(1);
            nextWindow.SetActive(true);
            gameObject.SetActive(false);
            return;
        }

        // set prices
        for (int i = 0; i < missionTypeRewards.Length; ++i)
            if (missionTypeRewards[i] != null)
                missionTypeRewards[i].text = "+" + MissionGenerator.GetCampaignTypeExtraReward(i);

        // The premium button is offered if either a premium mission or premium mode is available;
        // only when both are off does the info panel show instead.
        if (!Premium.IsPremiumMissionAvailable() && !Premium.IsPremiumMode())
        {
            premiumButton.SetActive(false);
            premiumInfo.SetActive(true);
        }
        else
        {
            premiumButton.SetActive(true);
            premiumInfo.SetActive(false);
        }

        HideTestCountryButtons();
        HideTestLocationButtons();
    }

    void HideTestCountryButtons()
    {
        for (int i = 0; i < testCountryButtons.Length; i++)
            testCountryButtons[i].SetActive(false);

    }
    void FillTestCountryButtons()
    {
    }
    void HideTestLocationButtons()
    {
        for (int i = 0; i < testLocationButtons.Length; i++)
            testLocationButtons[i].SetActive(false);
    }
    void FillTestLocationButtons()
    {
    }

    void SetMissionType(int type)
    {
        MissionGenerator.instance.SetMissionType(type);
        gameObject.SetActive(false);
        nextWindow.SetActive(true);
    }

    void SetTestMissionCountry(int idx)
    {
    }
    void SetTestMissionLocation(int idx)
    {
    }
}
