// Stand-in of the cloud-save service's game interface (outside code): the abstract class that CloudSave_Game implements. The service itself is not rebuilt.
using UnityEngine;

[System.Serializable]
public abstract class CloudSave_GameInterface
{
	public enum SoundType { GameButton }
	public enum CompareSaveResult { Equal, Save1IsBetter, Save2IsBetter }

	public abstract string GetTextsLanguageID();
	public abstract string TranslateText(string trl);
	public abstract string GetGameID();
	public abstract string GetGameVersion();
	public abstract void BackToMainMenuScene();
	public abstract string GetSaveName();
	public abstract GameObject GetCloudStatusLineObject();
	public abstract bool CanSendChangedLocalSaveInCurrentLevel();
	public abstract bool ShowCloudSavesConflictMessageBox();
	public abstract void PlaySound(SoundType sndType);
	public abstract void OnShowCloudScreens();
	public abstract uint GetSaveCloudUserId();
	public abstract string ExportGameSave();
	public abstract void ImportGameSave(string cloudSave);
	public abstract void DeleteLocalSaveOnRegister();
	public abstract string GetSavePreviewLabels();
	public abstract string GetSavePreview(string save);
	public abstract CompareSaveResult CompareSave(string save1, string save2);
}
