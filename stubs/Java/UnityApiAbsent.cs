// Stand-in of the ad SDK's Java class (outside code; the ad service is not rebuilt). It logs and keeps
// each call; a video is always watched (handleResult "1" to the handle object on the next frame); the
// video icon is kept shown at (x, y) percent of the screen from the top left, w by h pixels, until hidden.
using System.Collections.Generic;
using UnityEngine;
using com.unity3d.player;

namespace com.sdkUnity
{
	public static class UnityApiAbsent
	{
		public static readonly List<string> calls = new List<string>();
		public static string handleName;
		public static bool iconShown;
		public static string iconName;
		static int iconX, iconY, iconW, iconH;

		internal static void Reset()
		{
			calls.Clear();
			handleName = iconName = null;
			iconShown = false;
		}

		static void Log(string call)
		{
			calls.Add(call);
			Debug.Log("+++ [ad SDK] " + call);
		}

		public static void init(AndroidJavaObject activity) { Log("init"); }
		public static void setHandleName(AndroidJavaObject activity, string name) { handleName = name; Log("setHandleName " + name); }
		public static void showFullAd(AndroidJavaObject activity, string type) { Log("showFullAd " + type); }
		public static void showExitDialog(AndroidJavaObject activity, string message) { Log("showExitDialog " + message); }
		public static void showAlertDialog(string message) { Log("showAlertDialog " + message); }
		public static void shareFb(AndroidJavaObject activity) { Log("shareFb"); }
		public static void hiddenLargeIcon() { Log("hiddenLargeIcon"); }

		public static void showVideo(AndroidJavaObject activity, string type)
		{
			Log("showVideo " + type);
			UnityPlayer.UnitySendMessage(handleName, "handleResult", "1");
		}

		public static void showVideoIcon(string imgName, string position, int x, int y, int w, int h, bool animation)
		{
			Log("showVideoIcon " + imgName + " " + position);
			iconShown = true;
			iconName = imgName;
			iconX = x; iconY = y; iconW = w; iconH = h;
		}

		public static void hiddenVideoIcon()
		{
			Log("hiddenVideoIcon");
			iconShown = false;
		}

		/// <summary>Touch positions come from Unity, with y from the bottom of the screen.</summary>
		public static bool checkVideoIconClick(float x, float y)
		{
			float cx = Screen.width * iconX / 100f, cy = Screen.height * iconY / 100f;
			return iconShown && Mathf.Abs(x - cx) <= iconW / 2f && Mathf.Abs(Screen.height - y - cy) <= iconH / 2f;
		}
	}
}
