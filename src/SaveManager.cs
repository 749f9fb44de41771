/*
 * Wraps PlayerPrefs in typed getters and setters, and each getter takes a default for a missing
 * key. Booleans are stored as the ints 1 or 0. Arrays are stored as one string with their elements
 * joined by '#'. Each array getter splits and parses the format its matching setter writes, so a
 * key must be read back with the same element type it was written with.
 */
using UnityEngine;
using System.Text;

public static class SaveManager
{
	public static bool GetBool(string key, bool initValue = true)
	{
		int initInt = 0;
		// A true default becomes 1, so an absent key reads back as true.
		if (initValue == true) {
			initInt = 1;
		}
        
		int tmp = PlayerPrefs.GetInt (key, initInt);
		// Any nonzero stored int counts as true, not just 1.
		if (tmp == 0)
			return false;
		return true;
	}

	public static int GetInt(string key, int initValue = 0)
	{
		return PlayerPrefs.GetInt (key, initValue);
	}
    
	public static float GetFloat(string key, float initValue = 0.0f)
	{
		return PlayerPrefs.GetFloat (key, initValue);
	}
    
	public static string GetString(string key, string initValue = "")
	{
		return PlayerPrefs.GetString (key, initValue);
	}
	
	public static bool[] GetBoolArray(string key, int initSize = 0)
	{
		if (PlayerPrefs.HasKey (key) == true) {
			string data = PlayerPrefs.GetString (key);

			// For "1#0#1" the split gives three parts, read as true, false and true. A part that
			// is neither 0 nor 1 stays false.
			string[] tmp = data.Split ('#');
			bool[] rtnData = new bool[tmp.Length];
			for (int i = 0; i < tmp.Length; i++) {
				if (int.Parse (tmp [i]) == 1) {
					rtnData [i] = true;
				} else if (int.Parse (tmp [i]) == 0) {
					rtnData [i] = false;
				}
			}
			return rtnData;
		}
        
		// With no stored key, the result is initSize entries that are all false; the default
		// initSize of 0 gives an empty array.
		return new bool[initSize];
	}
    
	public static int[] GetIntArray(string key, int initSize = 0)
	{
		if (PlayerPrefs.HasKey (key) == true) {
			string data = PlayerPrefs.GetString (key);

			string[] tmp = data.Split ('#');
			int[] rtnData = new int[tmp.Length];
			for(int i = 0; i < tmp.Length; i++) {
				// int.Parse throws on any part that is not a number, including an empty part.
				rtnData [i] = int.Parse (tmp [i]);
			}
			return rtnData;
		}

		return new int[initSize];
	}
    
    
	public static string[] GetStringArray(string key, int initSize = 0)
	{
		if (PlayerPrefs.HasKey (key) == true) {
			string data = PlayerPrefs.GetString (key);

			string[] tmp = data.Split ('#');
			// No escaping is done, so a stored element that contained '#' comes back as several
			// elements.
			return tmp;

		}

		return new string[initSize];
	}

	public static void SetBool(string key, bool value)
	{
		int tmp = 0;
		if (value == true)
			tmp = 1;

		PlayerPrefs.SetInt (key, tmp);
	}

	public static void SetInt(string key, int value)
	{
		PlayerPrefs.SetInt (key, value);
	}

	public static void SetFloat(string key, float value)
	{
		PlayerPrefs.SetFloat (key, value);
	}

	public static void SetString(string key, string value)
	{
		PlayerPrefs.SetString (key, value);
	}

	public static void SetBoolArray(string key, bool[] values)
	{
		// An empty array writes nothing, so the key keeps its earlier value or stays absent.
		if (values.Length == 0)
			return;

		StringBuilder data = new StringBuilder ();

		// Every element but the last gets a trailing '#', so {true, false, true} is stored as
		// "1#0#1".
		for (int i = 0; i < values.Length - 1; i++) {
			int tmp = 0;
			if (values [i] == true)
				tmp = 1;

			data.Append (tmp).Append ("#");
		}

		if (values [values.Length - 1] == true)
			data.Append (1); 
		else
			data.Append (0);
            
		PlayerPrefs.SetString (key, data.ToString ());
		// SetBoolArray is the only setter here that calls PlayerPrefs.Save.
		PlayerPrefs.Save ();
	}
    
	public static void SetIntArray(string key, int[] values)
	{
		if (values.Length == 0)
			return;

		StringBuilder data = new StringBuilder ();
        
		for(int i = 0; i < values.Length - 1; i++) {
			data.Append (values[i]).Append ("#");
		}
		data.Append (values [values.Length - 1]);

		PlayerPrefs.SetString (key, data.ToString ());
    }

	public static void SetStringArray(string key, string[] values)
	{
		if (values.Length == 0)
			return;

		StringBuilder data = new StringBuilder ();

		for(int i = 0; i < values.Length - 1; i++) {
			data.Append (values[i]).Append ("#");
		}
		data.Append (values [values.Length - 1]);

		PlayerPrefs.SetString (key, data.ToString ());
	}
}
