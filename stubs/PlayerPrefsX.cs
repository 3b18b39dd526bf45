// Working replacement of the PlayerPrefsX helper: bools and bool arrays kept in PlayerPrefs.
using System.Linq;
using UnityEngine;

public static class PlayerPrefsX
{
	public static void SetBool(string name, bool value) { PlayerPrefs.SetInt(name, value ? 1 : 0); }
	public static bool GetBool(string name) { return PlayerPrefs.GetInt(name) == 1; }

	/// <summary>Kept as a string of 0 and 1; a missing array reads back as an empty one.</summary>
	public static void SetBoolArray(string key, bool[] boolArray) { PlayerPrefs.SetString(key, new string(boolArray.Select(b => b ? '1' : '0').ToArray())); }
	public static bool[] GetBoolArray(string key) { return PlayerPrefs.GetString(key).Select(c => c == '1').ToArray(); }
}
