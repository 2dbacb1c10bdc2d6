// Stand-in of the pay SDK's Java class (outside code; billing is not rebuilt). It logs and keeps each call
// and always answers unpaid: handleResult "0,id,str" to its handle object on the next frame.
using System.Collections.Generic;
using UnityEngine;
using com.unity3d.player;

namespace pay.unity
{
	public static class UnityPayAbsent
	{
		public static readonly List<string> calls = new List<string>();
		static string handleName;

		internal static void Reset()
		{
			calls.Clear();
			handleName = null;
		}

		static void Log(string call)
		{
			calls.Add(call);
			Debug.Log("+++ [pay SDK] " + call);
		}

		public static void onCreate(AndroidJavaObject activity) { Log("onCreate"); }
		public static void setHandleName(string name) { handleName = name; Log("setHandleName " + name); }

		public static void doCharge(int id, string str)
		{
			Log("doCharge " + id + " " + str);
			UnityPlayer.UnitySendMessage(handleName, "handleResult", "0," + id + "," + str);
		}
	}
}
