/*
 * Pilot list window with three modes, set by Assign, Train and Recruit as 0, 1 and 2. Update
 * rebuilds the list whenever the current plane changes. The rebuild is deferred one frame,
 * destroys the old buttons and clones the hidden icon template into a two-column grid: owned
 * pilots in base, then in plane, then wounded, and, outside assign mode, generated recruits.
 * StartTraining passes the chosen pilot to the training window through the static pilotToTrain.
 */
using UnityEngine;
using System.Collections;
using Rewired;


public class MenuPilots : MonoBehaviour
{
	public GameObject icon;
	public static int seat;

	/// <summary>
	/// The last plane seen by Update; setting it to null forces a rebuild on the next frame.
	/// </summary>
	GameObject plane;
	/// <summary>
	/// Owned pilot i sits at index i and recruit i at pilot count plus i, so slots for skipped
	/// pilots stay null.
	/// </summary>
	GameObject[] buttons;
	public GameObject trainWindow;
	public GameObject hangarWindow;
	public GameObject baseWindow;

	public GameObject buttonShowRecruit;
	public TextMesh[] infoSkillsDescr;
	float showRecruitOffsetY;

	int mode;

	public static Pilot pilotToTrain;
	/// <summary>
	/// Removed candidates become null instead of shrinking the array, which keeps the button
	/// offsets aligned.
	/// </summary>
	Pilot[] pilotsToRecruit;

	public void Awake()
	{
		icon.SetActive(false);
		buttonShowRecruit.SetActive(false);

		for (int i = 0; i < infoSkillsDescr.Length; i++)
		{
			// Each text holds a translation key, and only the first line of the translation is
			// kept: "Aim\nlong text" becomes "Aim".
			var s = Trl.Get(infoSkillsDescr[i].text);
			int d = s.IndexOf('\n');
			if (d >= 0)
				s = s.Substring(0, d);
			infoSkillsDescr[i].text = s;
		}
	}

	public void OnEnable()
	{
		plane = null;
		if (Tutorial.GetStep() == (int)eTutorial.pilots)
			InitPilotsToRecruit();
	}

	public void OnDisable()
	{
		// If the skills info panel, the parent of the first description, is open, closing the
		// window hides it and re-enables the scroll child, which inactive-object search can still
		// find.
		if (infoSkillsDescr[0].transform.parent.gameObject.activeSelf)
		{
			infoSkillsDescr[0].transform.parent.gameObject.SetActive(false);

			var scr = GetComponentInChildren<MUI_Scroll>(true);
			if (scr != null)
				scr.gameObject.SetActive(true);
		}
	}

	public void Assign()
	{
		mode = 0;
	}

	public void Train()
	{
		mode = 1;
	}

	public void Recruit()
	{
		mode = 2;
		plane = null;
	}

	public void GoBack()
	{
		// Assign mode returns to the hangar and train mode to the base, both closing this window;
		// recruit mode drops back to train mode and stays open.
		if (mode == 0)
			hangarWindow.SetActive(true);
		if (mode == 1)
			baseWindow.SetActive(true);
		if (mode == 2)
		{
			mode = 1;
			UpdatePilotsList(true);
		}
		else
			gameObject.SetActive(false);
	}

	public void StartTraining(Pilot p)
	{
		// Training can only be started from train mode.
		if (mode != 1)
			return;

		pilotToTrain = p;
			
		trainWindow.SetActive(true);
		gameObject.SetActive(false);
	}

	public void Update()
	{
		if (plane == PlayerPlanes.currentPlane)
			return;
		plane = PlayerPlanes.currentPlane;
		UpdatePilotsList(false);
	}

	public void InitPilotsToRecruit()
	{
		// Unity's integer Random.Range excludes the maximum, so 4 to 6 candidates are generated.
		int n = Random.Range(4, 7);

		pilotsToRecruit = new Pilot[n];
		while (n-- > 0)
		{
			var p = new Pilot();
			pilotsToRecruit[n] = p;
			// Filled from the last slot down, with skills cycling by index: for 5 candidates,
			// slots 4..0 get skill values 0, 3, 2, 1, 0.
			p.Init((ePilotSkill)(n % 4));
		}
	}

	public void RemovePilot(Pilot p)
	{
		for (int i = 0; i < pilotsToRecruit.Length; i++)
		{
			if (pilotsToRecruit[i] == p)
				pilotsToRecruit[i] = null;
		}
		UpdatePilotsList(true);
	}

	public void UpdatePilotsList(bool afterRecruit)
	{
		StartCoroutine(UpdateLater(afterRecruit));
	}

	// инициализация списка пилотов через корутину, чтобы успели обработаться все Destroy
	public IEnumerator UpdateLater(bool afterRecruit)
	{
		yield return null;

		// Candidates are created lazily the first time train or recruit mode builds the list.
		if (mode > 0 && pilotsToRecruit == null)
			InitPilotsToRecruit();

		if (buttons != null)
		{
			foreach (GameObject b in buttons)
			{
				if (b != null)
					Destroy(b);
			}
		}

		// With no current plane, the old buttons are still destroyed and the list stays empty.
		if (plane != null)
		{
			if (mode > 0)
				buttons = new GameObject[pilotsToRecruit.Length + Player.GetPilotsCount()];
			else
				buttons = new GameObject[Player.GetPilotsCount()];

			// x alternates between -0.95 and 0.95, and y grows after each right-column button,
			// giving two buttons per row.
			int y = 0;
			float x = -0.95f;
			int i = 0;

			Pilot p = null;

			// In base and free
			for (i = 0; i < Player.GetPilotsCount(); i++)
			{
				p = Player.GetPilot(i);

				// In assign mode, pilots whose pilotType skill is below 1 are left out.
				if (mode == 0 && p.skills[(int)ePilotSkill.pilotType] < 1)
					continue;

				if (p.GetState() == ePilotState.inBase)
				{
					CreateButton(i, x, y, p);
					x *= -1;
					if (x < 0)
						y++;
				}
			}

			// In plane
			for (i = 0; i < Player.GetPilotsCount(); i++)
			{
				p = Player.GetPilot(i);

				if (mode == 0 && p.skills[(int)ePilotSkill.pilotType] < 1)
					continue;

				if (p.GetState() == ePilotState.inPlane)
				{
					CreateButton(i, x, y, p);
					x *= -1;
					if (x < 0)
						y++;
				}
			}

			// Wounded
			for (i = 0; i < Player.GetPilotsCount(); i++)
			{
				p = Player.GetPilot(i);

				if (mode == 0 && p.skills[(int)ePilotSkill.pilotType] < 1)
					continue;

				if (p.GetState() == ePilotState.wounded)
				{
					CreateButton(i, x, y, p);
					x *= -1;
					if (x < 0)
						y++;
				}
			}

			buttonShowRecruit.SetActive(false);
			showRecruitOffsetY = 0;

			// Recruit buttons are stored after every owned-pilot slot.
			int f = Player.GetPilotsCount();

			if (mode > 0 && Tutorial.ShowPilots())
			{
				for (i = 0; i < pilotsToRecruit.Length; i++)
				{
					p = pilotsToRecruit[i];
					if (p == null)
						continue;

					icon.SetActive(true);
					buttons[i + f] = Instantiate(icon, icon.transform.position + new Vector3(x * 3.6f, -y * 3.2f, 0) * MUI_data.scale, icon.transform.rotation);
					icon.SetActive(false);

					// Records the row of the first recruit so OnShowRecruits can scroll to it.
					if (!buttonShowRecruit.activeSelf)
					{
						showRecruitOffsetY = -y * 3.2f;
						buttonShowRecruit.SetActive(true);
					}

					x *= -1;
					if (x < 0)
						y++;

					// Local scale is saved before reparenting and restored after, so the clone
					// keeps the template's local scale.
					var s2 = buttons[i + f].transform.localScale;
					buttons[i + f].transform.parent = icon.transform.parent;
					buttons[i + f].transform.localScale = s2;

					buttons[i + f].SendMessage("SetParentWnd", this);
					if (p != null)
						buttons[i + f].SendMessage("SetMode", 2);
					if (p != null)
						buttons[i + f].SendMessage("SetPilot", p);
				}
			}

			// Задаем границы скролимой области
			float sz = Mathf.Max(0, (buttons.Length - 3) * 2.5f);

			var scr = GetComponent<MUI_Scroll>();
			if (scr == null)
				scr = GetComponentInChildren<MUI_Scroll>();

			if (scr != null)
			{
				scr.SetSize(new Vector2(0, sz));
				scr.SetOffset(new Vector2(0, sz / 2));
				scr.ResetScroll();
			}

			if (afterRecruit && buttonShowRecruit.activeSelf)
				OnShowRecruits();
		}
	}

	void CreateButton(int i, float x, int y, Pilot pilot)
	{
		pilot = Player.GetPilot(i);

		// The template is activated only while cloning, so the clone starts active while the
		// template stays hidden.
		icon.SetActive(true);

		buttons[i] = Instantiate(icon, icon.transform.position + new Vector3(x * 3.6f, -y * 3.2f, 0) * MUI_data.scale, icon.transform.rotation);
		var s2 = buttons[i].transform.localScale;

		icon.SetActive(false);

		buttons[i].transform.parent = icon.transform.parent;
		buttons[i].transform.localScale = s2;
		
		buttons[i].SendMessage("SetParentWnd", this);
		if (pilot != null)
			buttons[i].SendMessage("SetMode", mode == 2 ? 1 : mode);
		if (pilot != null)
			buttons[i].SendMessage("SetPilot", pilot);
	}

	void OnShowRecruits()
	{
		var scr = GetComponent<MUI_Scroll>();
		if (scr == null)
			scr = GetComponentInChildren<MUI_Scroll>();

		if (scr != null)
		{
			// Toggles the view: if the scroll already sits within 0.5 of the recruits' row, it
			// returns to the top, otherwise it scrolls to that row.
			if (Mathf.Abs(scr.transform.localPosition.y - -showRecruitOffsetY) < 0.5f)
				scr.ScrollTo(0, 0);
			else
				scr.ScrollTo(0, showRecruitOffsetY);
		}
	}
}
