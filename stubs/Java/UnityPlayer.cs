// Stand-in of Unity's Android player class (Java, outside code): the current activity, and the way Java
// code answers Unity objects (UnitySendMessage), delivered on the next frame as on a device.
using UnityEngine;

namespace com.unity3d.player
{
	public static class UnityPlayer
	{
		public static AndroidJavaObject currentActivity = new AndroidJavaObject("android.app.Activity");

		public static void UnitySendMessage(string objectName, string methodName, string message)
		{
			Host.QueueJavaMessage(objectName, methodName, message);
		}
	}
}
