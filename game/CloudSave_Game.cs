/*
 * Supplies the game-specific hooks that a cloud save system calls: identifiers, text translation,
 * the menu scene, UI lookups, sounds, and save handling passed on to Player. CompareSave settles
 * empty and equal saves itself before Player compares two real ones.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

[System.Serializable]
public class CloudSave_Game : CloudSave_GameInterface
{
	public		static	string		gameID = "Warplanes";
	public		static	string		gameVersion = "1.0.0.0";

	public static bool IsCloudEnabled()
	{
		// Test builds without saves turn cloud saving off.
		if(Platform.testVersionWithoutSaves)
			return false;

		return true;
	}

    public override string GetTextsLanguageID()
    {
		return Trl.GetLanguage();
    }

    public override string TranslateText(string trl)
    {
		// Strings starting with 't' are treated as translation keys; all others, including empty
		// ones, are returned unchanged.
		if(trl.Length > 0)
		{
			if(trl[0] == 't')
				return Trl.Get(trl);
		}

		return trl;
    }

    public override string GetGameID()
    {
		return gameID;
    }

	public override string GetGameVersion()
	{
		return gameVersion;
	}

	public override void BackToMainMenuScene()
	{
		SceneManager.LoadScene("menu");
	}
	
	public override string GetSaveName()
    {      
		return "gameplay";
    }

    public override GameObject GetCloudStatusLineObject()
    {
		GameObject goMenuCam = GameObject.Find("MUI_Camera");
		if(!goMenuCam)
			return null;

		// Returns null when the camera or the status text under this path is missing.
		Transform goCloudStatusLine = goMenuCam.transform.Find("MENU/Anchor lower left/Cloud_Status_Text");
		if(goCloudStatusLine)
			return goCloudStatusLine.gameObject;

		return null;
    }

	public override bool CanSendChangedLocalSaveInCurrentLevel()
	{
		return true;
	}

	public override bool ShowCloudSavesConflictMessageBox()
	{
		Scene activeScene = SceneManager.GetActiveScene();
		// The conflict box appears only in the menu scene, with the name compared ignoring case;
		// false tells the caller it was not shown.
		if(false == string.Equals(activeScene.name, "menu", System.StringComparison.OrdinalIgnoreCase))
			return false;

		GameObject goMenuCam = GameObject.Find("MUI_Camera");
		if(!goMenuCam)
			return false;
		
		Transform goCloudConflict = goMenuCam.transform.Find("CloudConflictMessage");
		if(!goCloudConflict)
			return false;

		Component scriptMUISetupShowHide = goMenuCam.GetComponent("MUI_setup_ShowHide");
		if(scriptMUISetupShowHide)
		{
			// Hides the other menu screens first, without an error if the component has no
			// handler.
			scriptMUISetupShowHide.SendMessage("MUISetupHideAll", true, SendMessageOptions.DontRequireReceiver);
		}

		goCloudConflict.gameObject.SetActive(true);
		return true;
	}

	public override void PlaySound(CloudSave_GameInterface.SoundType sndType)
	{
		// Only button sounds play; other sound types are ignored.
		if(sndType == CloudSave_GameInterface.SoundType.GameButton)
		{
			MUI_Sound.Play(0);
		}
	}

	public override void OnShowCloudScreens()
	{
	}

	public override uint GetSaveCloudUserId()
	{
		return Player.GetSaveCloudUserId();
	}

	public override string ExportGameSave()
	{
		return Player.ExportCloudSave();
	}

	public override void ImportGameSave(string cloudSave)
	{
		Player.ImportCloudSave(cloudSave);
	}

	public override void DeleteLocalSaveOnRegister()
	{
		Player.DeleteSaveOnRegisterNewCloudAccount();
	}

    public override string GetSavePreviewLabels()
    {
        return Player.GetSavePreviewLabels();
    }

	public override string GetSavePreview(string save)
	{
		return Player.GetSavePreview(save);
	}

	public override CloudSave_GameInterface.CompareSaveResult CompareSave(string save1, string save2)
	{
		// Whitespace-only saves count as empty: "  " against "x" trims to "" and "x", which gives
		// Save2IsBetter.
		save1 = save1.Trim();
		save2 = save2.Trim();

		if(save1 == save2)
		{
			return CloudSave_GameInterface.CompareSaveResult.Equal;
		}
		else if(save1.Length == 0)
		{
			if(save2.Length > 0)
				return CloudSave_GameInterface.CompareSaveResult.Save2IsBetter;
			else
				return CloudSave_GameInterface.CompareSaveResult.Equal;
		}
		else if(save2.Length == 0)
		{
			return CloudSave_GameInterface.CompareSaveResult.Save1IsBetter;
		}

		// Only two different, non-empty saves reach Player.CompareSave.
		return Player.CompareSave(save1, save2);
	}
}
