// A stand-in for Unity's Java bridge. The game's Android activity, which shows the ads and opens the
// store's rating page, is not rebuilt: each static call on it is printed and kept in calls.
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class AndroidJavaObject
	{
		public static List<string> calls = new List<string>();

		public T GetStatic<T>(string fieldName) { return (T)(object)new AndroidJavaObject(); }

		public void CallStatic(string methodName, params object[] args)
		{
			string call = methodName + "(" + string.Join(", ", args) + ")";
			calls.Add(call);
			Console.WriteLine("android: " + call);
		}
	}

	public class AndroidJavaClass : AndroidJavaObject
	{
		public AndroidJavaClass(string className) { }
	}
}
