// Stand-in of the Unity engine's Java bridge (outside code). There is no Java VM: a call goes to the C#
// stand-in class of the same full name in stubs/Java (static methods named as the Java ones), or is
// only logged where there is none.
using System;
using System.Reflection;

namespace UnityEngine
{
	public class AndroidJavaObject : IDisposable
	{
		readonly string className;
		readonly Type type;

		public AndroidJavaObject(string className, params object[] args)
		{
			this.className = className;
			type = typeof(AndroidJavaObject).Assembly.GetType(className);
		}

		public void Dispose() { }

		public void CallStatic(string methodName, params object[] args) { Invoke(methodName, args); }
		public T CallStatic<T>(string methodName, params object[] args) { return (T)Invoke(methodName, args); }

		public T GetStatic<T>(string fieldName)
		{
			FieldInfo f = type?.GetField(fieldName, BindingFlags.Public | BindingFlags.Static);
			if (f == null) { Debug.Log("+++ [java] no stand-in for " + className + "." + fieldName); return default(T); }
			return (T)f.GetValue(null);
		}

		object Invoke(string methodName, object[] args)
		{
			if (type != null)
				foreach (MethodInfo m in type.GetMethods(BindingFlags.Public | BindingFlags.Static))
					if (m.Name == methodName && m.GetParameters().Length == args.Length)
						return m.Invoke(null, args);
			Debug.Log("+++ [java] no stand-in for " + className + "." + methodName);
			return null;
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className) { }
	}
}
