/*
 * Shows or hides a base-menu button and fills in its label and progress-bar alpha once player data
 * is ready. Start updates at once, or polls every frame through a coroutine until Player reports
 * that it is initialized. OnEnable refreshes the button only after a first update has left it
 * visible. UpdateButton hides the object when the tutorial step is below the required one, or when
 * it is a daily-challenge button with no active challenge.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class BaseButton : MonoBehaviour
{
    public enum eButtonType
    {
        achievements,
        dailyChallange,
        bank,
        premiumMode
    }
    public eTutorial requiredTutorial;
    public eButtonType buttonType;
    public TextMesh label;
    public Renderer progressBar;

    /// <summary>
    /// Set only when UpdateButton gets past both hide checks, so OnEnable skips refreshing a button
    /// that was hidden or never updated.
    /// </summary>
    bool updated;

    void Start()
    {
        if (Player.IsInitialized())
            UpdateButton();
        else
            StartCoroutine(UpdateButtonYielded());
    }

    void OnEnable()
    {
        if (updated)
            UpdateButton();
    }
    IEnumerator UpdateButtonYielded()
    {
        while (!Player.IsInitialized())
            yield return null;

        UpdateButton();
    }
    void UpdateButton()
    {
        // Enum values are compared as step numbers, so with a required value of 3 the button stays
        // hidden while GetStep returns 0 to 2.
        if (Tutorial.GetStep() < (int)requiredTutorial)
        {
            gameObject.SetActive(false);
            return;
        }

        if (buttonType == eButtonType.dailyChallange && !Premium.IsActiveDC())
        {
            gameObject.SetActive(false);
            return;
        }

        updated = true;

        // Only the daily challenge sets progress; every other type keeps 0, which makes the
        // progress bar fully transparent below.
        float progress = 0f;

        switch (buttonType)
        {
            case eButtonType.dailyChallange:
                if (Premium.IsActiveDC())
                    progress = Premium.GetDCProgress();
                break;
        }

        // set label
        string labelText = string.Empty;
        if (label.gameObject.activeSelf)
        {
            switch (buttonType)
            {
                case eButtonType.achievements:
                    // The fraction becomes a truncated percentage, so 0.457 shows as 45%.
                    labelText = Trl.Get("tAchievements") + "\n" + (int)(Achievements.GetTotalProgressF() * 100) + "%";
                    break;
                case eButtonType.dailyChallange:
                    labelText = Trl.Get("tDailyChallenge") + "\n" + (int)(progress * 100) + "%";
                    break;
                case eButtonType.bank:
                    labelText = Trl.Get("tBank") + "\n" + Trl.GetFormat("tBankButtonValue", Premium.GetBankValue().ToString());
                    break;
                case eButtonType.premiumMode:
                    labelText += Trl.Get("tPremiumModeButtonLabel") + "\n";
                    if (Premium.IsPremiumMode())
                        labelText += Premium.GetPremiumModeLeftTimeText(false);
                    else
                        labelText += Trl.Get("tPremiumModeButtonInactiveLabel");
                    break;
            }

            label.text = labelText;
            // Listeners are notified only while the label is active in the hierarchy, and a
            // missing receiver is not an error.
            if (label.gameObject.activeInHierarchy)
                label.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
        }

        // set progress bar
        if (progressBar != null)
        {
            Color col = progressBar.material.GetColor("_Color");
            // Progress in the 0 to 1 range becomes the alpha, so 0.25 draws the bar at quarter
            // opacity.
            col.a = progress;
            progressBar.material.SetColor("_Color", col);
        }
    }
}
