/*
 * A single modal message window, reached through the static instance that Awake sets before hiding
 * the object. Each static Show variant calls ShowP with a portrait index (0 nurse, 1 mechanic,
 * nation plus 2 otherwise) and flags choosing the visible buttons. ShowP clears yes, which only
 * the Yes button sets, so callers poll IsOpen and then read yes. Disabling the window restores the
 * menu colours and stops the radio.
 */
using UnityEngine;
using Rewired;

public class MessageBox : MonoBehaviour
{
	public static MessageBox instance;

    public TextMesh tm;
    public Transform bkg;
    public Transform anchorL;
	public GameObject[] portraits;

	public GameObject[] buttons;

	public static bool yes;

	public void Awake()
	{
		instance = this;

		gameObject.SetActive(false);

		// The fifth, purchase button is optional; when present, its purchase component gets a name
		// format key.
		if (buttons.Length >= 5)
		{
			var comp = buttons[4].GetComponent<IAP_click_Purchase>();
			if (comp == null)
				comp = buttons[4].GetComponentInChildren<IAP_click_Purchase>();
			if (comp != null)
				comp.nameTextFormat = "tIAPGoldNameAddFormat";
		}
	}

	public void OnDisable()
	{
		BaseMenu.RestoreColorSet();
		Radio.Stop();
	}

	public static bool IsOpen()
	{
		return instance == null ? false : instance.gameObject.activeSelf;
	}

	public static void Show(string t)
	{
		instance.ShowP(t, Player.GetNation() + 2, false, false);
	}

	public static void ShowYesNo(string t)
	{
		instance.ShowP(t, Player.GetNation() + 2, true, false);
	}

	public static void ShowNurse(string t)
	{
		instance.ShowP(t, 0, false, false);
	}

	public static void ShowMechanic(string t)
	{
		instance.ShowP(t, 1, false, false);
	}

	public static void ShowMechanicYesNo(string t)
	{
		instance.ShowP(t, 1, true, false);
	}

	public static void ShowGoldInApp()
	{
		ShowGoldInApp(Trl.Get("tNoGoldWarning"));
	}

	public static void ShowGoldInApp(string t)
	{
		instance.ShowP(t, Player.GetNation() + 2, false, true);
	}

	public void Yes()
	{
		yes = true;
	}

	void ShowP(string t, int p, bool question, bool goldInApp)
	{
		// Button 0 is plain OK, 1 is the gold variant, 2 and 3 are the question pair, and 4 is the
		// purchase button; without IAP, the gold layout is never shown.
		if (!Platform.useIAP)
			goldInApp = false;

		buttons[0].SetActive(!question && !goldInApp);
		buttons[1].SetActive(!question && goldInApp);
		buttons[2].SetActive(question);
		buttons[3].SetActive(question);
		if (buttons.Length >= 5)
			buttons[4].SetActive(goldInApp);

		yes = false;

		ColorSetup.Set(8);
		
		foreach (GameObject g in portraits)
			g.SetActive(false);
		portraits[p].SetActive(true);

		tm.text = t + "\n\n";

		// Activated before measuring, since the text layout and renderer bounds are read from the
		// live object.
		gameObject.SetActive(true);

		// The wrap width is the distance from the text to the left anchor, in UI units.
		tm.gameObject.SendMessage("SetWidth", (anchorL.position.x - tm.transform.position.x) / MUI_data.scale);
		tm.gameObject.SendMessage("TextChanged");

		float h = tm.GetComponent<Renderer>().bounds.size.y / MUI_data.scale;
		Vector3 v = bkg.localPosition;
		// The background follows the text height: a height of 6 puts it at 1.1.
		v.y = h - 4.9f;
		bkg.localPosition = v;
	}

	void OnPurchasedIAP(IAP_click_Purchase purchase)
	{
		// A completed purchase acts like a click on the gold button.
		buttons[1].SendMessage("Click");
	}
}
