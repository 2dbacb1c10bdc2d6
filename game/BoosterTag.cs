/*
 * Shows a booster's icon and remaining-time text while the player owns that booster, checking
 * Premium every frame. Click stores the booster in Tokens.
 */
using UnityEngine;

public class BoosterTag : MonoBehaviour
{
    public eBooster booster;
    public Renderer icon;
    public TextMesh tm;

    protected bool visible;

    public void Start()
    {
        Hide();

        icon.material = Premium.GetBoosterMaterial((int)booster);
    }
    public void OnEnable()
    {
        if (visible)
            UpdateTime();
    }
    public void Update()
    {
        Check();
    }
    public void Check()
    {
        if (Premium.HasBooster((int)booster))
            Show();
        else
            Hide();
    }
    public void Hide()
    {
        icon.gameObject.SetActive(false);
        tm.gameObject.SetActive(false);

        visible = false;
    }
    public void Show()
    {
        // Returns early when the text is already shown, so the time text is set when the tag
        // appears and again on re-enable, not every frame.
        if (tm.gameObject.activeInHierarchy)
            return;

        icon.gameObject.SetActive(true);
        tm.gameObject.SetActive(true);

        UpdateTime();

        visible = true;
    }

    void UpdateTime()
    {
        tm.text = Premium.GetBoosterTimeText(booster, false);
        tm.gameObject.SendMessage("TextChanged", SendMessageOptions.DontRequireReceiver);
    }

    public void Click()
    {
        Tokens.booster = booster;
    }
}
