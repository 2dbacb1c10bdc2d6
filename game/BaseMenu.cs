/*
 * Runs the base screen. Awake resets the briefing radio flags, registers this object as the static
 * instance, marks no mission as active, spawns the base location prefab and applies the overview
 * camera and colours. A few frames later, Start parents the location under outside and may show a
 * store promo button. Overview and Hangar switch between two camera views, and RestoreColorSet
 * reapplies the colour setup that matches hangarView. Static helpers let other code hide button
 * groups and count open windows through the instance. A two-step confirmation coroutine deletes
 * the save and reloads the menu scene.
 */
using System;
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public class BaseMenu : MonoBehaviour
{
	/// <summary>
	/// Set in Awake. Every static helper below goes through it and does nothing while it is null or
	/// destroyed.
	/// </summary>
	public static BaseMenu instance;

	public Transform[] basePos;
	public Transform outside;
	public MissionGenerator missionGenerator;
	public GameObject[] hideBoostersButtons;
	public GameObject[] hideUtilsButtons;
	public GameObject menuButtonPlanes;
	public GameObject buttonPremiumStorePromo;

	/// <summary>
	/// Set to false by Overview and true by Hangar, and read by RestoreColorSet to choose the
	/// colour setup.
	/// </summary>
	public static bool hangarView;
	private GameObject location;
	private int areaType;
	/// <summary>
	/// These are nesting counts: the buttons hide when a count goes from 0 to 1 and reappear only
	/// when it returns to 0. For example, Increase, Increase, Decrease leaves the count at 1 and
	/// the buttons stay hidden.
	/// </summary>
	private int hideBoostersButtonsCounter;
	private int hideUtilsButtonsCounter;
	private int openedBaseWindowsCounter;

	/// <summary>
	/// Static, so once the store has been opened the promo stays off for later instances of this
	/// menu in the same run.
	/// </summary>
	private static bool premiumStoreOpened;


	public void Awake()
	{
		BriefingGenerator.Init();
		instance = this;
		Mission.on = false;
		// areaType indexes townHue and GetColorSetup, so it must be set before Overview is called
		// at the end of Awake.
		areaType = (int)missionGenerator.GetBaseAreaType();
		location = Instantiate(BaseLocation.GetBaseLocationPrefab());
		Overview();
	}

	public IEnumerator Start()
	{
		yield return null;
		yield return null;
		yield return null;
		yield return null;

		location.transform.parent = outside;
		// A count below 1 is raised to 1. BombBay.LoadBombs empties the bombs during a mission
		// while this count is below 1.
		if ( Player.finishedMissions < 1 )
			Player.finishedMissions = 1;
		
		// The promo shows only if the button exists, the store has not been opened earlier in this
		// run, and the IAP manager reports an active promotion.
		if( buttonPremiumStorePromo != null && !premiumStoreOpened && IAPManager.Instance() != null && IAPManager.Instance().GetActiveIAPPromotion() )
			buttonPremiumStorePromo.SetActive( true );
	}

	public void Overview()
	{
		Debug.Log("+++ BaseMenu.Overview");
		ColorSetup.Set(MissionGenerator.GetColorSetup(areaType));
		Shader.SetGlobalColor("_HueColor", MissionGenerator.townHue[areaType]);
		// Uses basePos[0] with distance 150 and a zoom range of 70 to 200. Hangar uses basePos[1],
		// so basePos needs at least two entries.
		BaseCamera.LookAtPlane(basePos[0], 150f );
		BaseCamera.zoomMax = 200;
		BaseCamera.zoomMin = 70;
		BaseMenu.hangarView = false;
	}

	public void Hangar()
	{
		ColorSetup.Set(0);
		// The hangar uses colour setup 0 and a white hue with zero alpha, and RestoreColorSet
		// picks setup 0 again while hangarView is true.
		Shader.SetGlobalColor("_HueColor", new Color(1f, 1f, 1f, 0f));
		BaseCamera.LookAtPlane(basePos[1], 10f );
		BaseMenu.hangarView = true;
		BaseCamera.UpdateViewParams();
	}

	//-------------------------------------------------------------------
	private void OnDeleteSave()
	{
		StartCoroutine(ShowDeleteMessage());
	}

	//-------------------------------------------------------------------
	public void OnOpenedPremiumStore()
	{
		if (buttonPremiumStorePromo != null)
		{
			// The flag is set only when the button exists, so without a button the promo state is
			// not remembered.
			premiumStoreOpened = true;
			buttonPremiumStorePromo.SetActive(false);
		}
	}

	//-------------------------------------------------------------------
	private IEnumerator ShowDeleteMessage()
	{ 
		MessageBox.ShowYesNo(Trl.Get(Platform.useIAP ? "tDeleteCurrentNationSaveWarningInfo1" : "tDeleteCurrentNationSaveWarningInfo1_noIAP"));

		// Waits frame by frame until the dialog closes, then reads MessageBox.yes for the answer.
		while (MessageBox.IsOpen())
			yield return null;

		if( MessageBox.yes )
		{
			yield return new WaitForSeconds(1);
			
			MessageBox.ShowYesNo(Trl.Get("tDeleteCurrentNationSaveWarningInfo2"));

			while (MessageBox.IsOpen())
				yield return null;
		
			if( MessageBox.yes )
			{
				// Only after two yes answers does the screen fade for one second before the save
				// is deleted and the menu scene loads.
				Fade.Out(1);
				yield return new WaitForSeconds(1);

				Player.DeleteSave();
				SceneManager.LoadScene("menu");
			}
		}
	}
	//-------------------------------------------------------------------
	public static void RestoreColorSet()
	{
		// Returns without effect when no base menu exists, so it can be called outside the base.
		if (!BaseMenu.instance)
			return;
		if (BaseMenu.hangarView)
		{
			ColorSetup.Set(0);
		}
		else
		{
			ColorSetup.Set(MissionGenerator.GetColorSetup(instance.areaType));
		}
	}

	//-------------------------------------------------------------------
	public static void IncreaseHideBoostersButtons()
	{
		if (BaseMenu.instance)
		{
			BaseMenu.instance.hideBoostersButtonsCounter++;
			if (BaseMenu.instance.hideBoostersButtonsCounter == 1)
			{
				for (int i = 0; i < BaseMenu.instance.hideBoostersButtons.Length; i++)
				{
					// Null entries in the array are skipped.
					if (BaseMenu.instance.hideBoostersButtons[i])
					{
						BaseMenu.instance.hideBoostersButtons[i].SetActive(false);
					}
				}
			}
		}
	}

	//-------------------------------------------------------------------
	public static void DecreaseHideBoostersButtons()
	{
		if (BaseMenu.instance)
		{
			// A decrease with the count at 0 logs an error and leaves it at 0 instead of going
			// negative.
			if (BaseMenu.instance.hideBoostersButtonsCounter > 0)
			{
				BaseMenu.instance.hideBoostersButtonsCounter--;
				if (BaseMenu.instance.hideBoostersButtonsCounter == 0)
				{
					for (int i = 0; i < BaseMenu.instance.hideBoostersButtons.Length; i++)
					{
						if (BaseMenu.instance.hideBoostersButtons[i])
						{
							BaseMenu.instance.hideBoostersButtons[i].SetActive(true);
						}
					}
				}
			}
			else
			{
				Debug.LogError("wrong counter");
			}
		}
	}

	//-------------------------------------------------------------------
	public static void IncreaseHideUtilsButtons()
	{
		if (BaseMenu.instance)
		{
			BaseMenu.instance.hideUtilsButtonsCounter++;
			if (BaseMenu.instance.hideUtilsButtonsCounter == 1)
			{
				for (int i = 0; i < BaseMenu.instance.hideUtilsButtons.Length; i++)
				{
					if (BaseMenu.instance.hideUtilsButtons[i])
					{
						BaseMenu.instance.hideUtilsButtons[i].SetActive(false);
					}
				}
			}
		}
	}

	//-------------------------------------------------------------------
	public static void DecreaseHideUtilsButtons()
	{
		if (BaseMenu.instance)
		{
			if (BaseMenu.instance.hideUtilsButtonsCounter > 0)
			{
				BaseMenu.instance.hideUtilsButtonsCounter--;
				if (BaseMenu.instance.hideUtilsButtonsCounter == 0)
				{
					for (int i = 0; i < BaseMenu.instance.hideUtilsButtons.Length; i++)
					{
						if (BaseMenu.instance.hideUtilsButtons[i])
						{
							BaseMenu.instance.hideUtilsButtons[i].SetActive(true);
						}
					}
				}
			}
			else
			{
				Debug.LogError("wrong counter");
			}
		}
	}

	//-------------------------------------------------------------------
	public static void IncreaseOpenedBaseWindows()
	{
		if (BaseMenu.instance)
		{
			BaseMenu.instance.openedBaseWindowsCounter++;
		}
	}

	//-------------------------------------------------------------------
	public static void DecreaseOpenedBaseWindows()
	{
		// Unlike the button counters, an extra decrease here is ignored without logging.
		if (BaseMenu.instance && BaseMenu.instance.openedBaseWindowsCounter > 0)
		{
			BaseMenu.instance.openedBaseWindowsCounter--;
		}
	}

	//-------------------------------------------------------------------
	public static bool IsOpenedAnyBaseWindow()
	{
		// Returns false when no instance exists.
		if (BaseMenu.instance && BaseMenu.instance.openedBaseWindowsCounter > 0  )
			return true;
		return false;
	}

	//-------------------------------------------------------------------
	public void Condition_IsTutorialFinished(ShowWhenScriptConditionResult result)
	{
		// The answer is written into the passed result object instead of being returned.
		if( Tutorial.IsFinished() )
			result.ret = true;
		else
			result.ret = false;
	}
}
