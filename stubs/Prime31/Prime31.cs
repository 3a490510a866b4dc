// Stands in for the Prime31 shared runtime (namespace Prime31: Utils.logObject, MonoBehaviourGUI, P31Error) and for the
// namespace P31RestKit that a `using` names. Plain stand-in: logObject prints the object, the rest are empty types.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

namespace Prime31
{
	public static class Utils
	{
		public static void logObject(object obj)
		{
			Debug.Log(describe(obj));
		}

		static string describe(object obj)
		{
			if (obj == null)
				return "null";
			if (obj is string)
				return (string)obj;
			List<string> parts = new List<string>();
			IDictionary dictionary = obj as IDictionary;
			if (dictionary != null)
			{
				foreach (DictionaryEntry entry in dictionary)
					parts.Add(entry.Key + ": " + describe(entry.Value));
				return "{" + string.Join(", ", parts) + "}";
			}
			IEnumerable list = obj as IEnumerable;
			if (list == null)
				return obj.ToString();
			foreach (object item in list)
				parts.Add(describe(item));
			return "[" + string.Join(", ", parts) + "]";
		}
	}

	public class MonoBehaviourGUI : MonoBehaviour
	{
	}

	public class P31Error
	{
	}
}

namespace P31RestKit
{
	// Only a `using P31RestKit;` names this namespace; C# needs a type in it for that.
	internal static class NamespacePlaceholder
	{
	}
}
