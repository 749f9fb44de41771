// Plain stand-in for the Unity engine's PlayerPrefs: values live in memory, Save writes them to
// playerprefs.txt in the working directory, and the first read loads that file.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class PlayerPrefs
	{
		private const string FILE = "playerprefs.txt";
		private static Dictionary<string, object> values;

		private static Dictionary<string, object> Values {
			get {
				if (values == null) {
					values = new Dictionary<string, object> ();
					// One line a key: key, type (i, f or s) and value, tab-separated.
					foreach (string[] f in File.Exists (FILE) ? File.ReadAllLines (FILE).Select (l => l.Split ('\t')) : new string[0][]) {
						values [f [0]] = f [1] == "i" ? int.Parse (f [2]) : f [1] == "f" ? float.Parse (f [2], CultureInfo.InvariantCulture) : (object)f [2];
					}
				}
				return values;
			}
		}

		private static T Get<T> (string key, T defaultValue)
		{
			object value;
			return Values.TryGetValue (key, out value) && value is T ? (T)value : defaultValue;
		}

		public static int GetInt (string key, int defaultValue = 0)
		{
			return Get (key, defaultValue);
		}

		public static float GetFloat (string key, float defaultValue = 0f)
		{
			return Get (key, defaultValue);
		}

		public static string GetString (string key, string defaultValue = "")
		{
			return Get (key, defaultValue);
		}

		public static void SetInt (string key, int value)
		{
			Values [key] = value;
		}

		public static void SetFloat (string key, float value)
		{
			Values [key] = value;
		}

		public static void SetString (string key, string value)
		{
			Values [key] = value;
		}

		public static bool HasKey (string key)
		{
			return Values.ContainsKey (key);
		}

		public static void DeleteAll ()
		{
			values = new Dictionary<string, object> ();
		}

		public static void Save ()
		{
			File.WriteAllLines (FILE, Values.Select (p => p.Key + "\t" + (p.Value is int ? "i" : p.Value is float ? "f" : "s") + "\t" + Convert.ToString (p.Value, CultureInfo.InvariantCulture)));
		}
	}
}
