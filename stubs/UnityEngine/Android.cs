// Stand-in for the Unity engine: the Android Java bridge (AndroidJavaObject, AndroidJavaClass,
// AndroidJavaProxy, AndroidJavaRunnable). No Java runs; every call is recorded in
// AndroidJavaObject.Calls for tests, and runOnUiThread runs its runnable at once.
using System.Collections.Generic;

namespace UnityEngine
{
	public delegate void AndroidJavaRunnable();

	public class AndroidJavaObject
	{
		/// <summary>Host-facing recorder: (class, method, arguments); constructors as "&lt;init&gt;",
		/// GetStatic as the field name.</summary>
		public static readonly List<(string className, string method, object[] args)> Calls = new List<(string className, string method, object[] args)>();

		internal readonly string mClassName;

		public AndroidJavaObject(string className, params object[] args)
		{
			mClassName = className ?? string.Empty;
			Record("<init>", args);
		}

		internal AndroidJavaObject(string className, bool record)
		{
			mClassName = className ?? string.Empty;
		}

		void Record(string method, object[] args)
		{
			Calls.Add((mClassName, method, args ?? new object[0]));
		}

		public void Call(string methodName, params object[] args)
		{
			Record(methodName, args);
			if (methodName == "runOnUiThread" && args != null && args.Length > 0 && args[0] is AndroidJavaRunnable run)
				run();
		}

		/// <summary>Answers a new recording object for AndroidJavaObject (its class named after the method),
		/// the method name for string, the default otherwise.</summary>
		public T Call<T>(string methodName, params object[] args)
		{
			Record(methodName, args);
			return Answer<T>(methodName);
		}

		/// <summary>Answers a new recording object for AndroidJavaObject (its class named after the field),
		/// the field name for string (e.g. "ACTION_SEND"), the default otherwise.</summary>
		public T GetStatic<T>(string fieldName)
		{
			Record(fieldName, new object[0]);
			return Answer<T>(fieldName);
		}

		static T Answer<T>(string name)
		{
			if (typeof(T) == typeof(AndroidJavaObject)) return (T)(object)new AndroidJavaObject(name, false);
			if (typeof(T) == typeof(string)) return (T)(object)name;
			return default(T);
		}

	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) : base(className, new object[0]) { }
	}

	/// <summary>A C# object standing for a Java interface; Java calls its methods by name.</summary>
	public class AndroidJavaProxy
	{
		internal readonly string mInterfaceName;

		public AndroidJavaProxy(string javaInterface) { mInterfaceName = javaInterface; }

	}
}
