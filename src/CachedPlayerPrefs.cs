using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// PlayerPrefs behind an in-memory cache: each key is read from PlayerPrefs once and then served from
/// memory; writes go to both.
/// </summary>
public static class CachedPlayerPrefs {
	static Dictionary<string, int> ints = new Dictionary<string, int>();
	static Dictionary<string, string> strings = new Dictionary<string, string>();

	public static int GetInt(string key, int defaultValue) {
		int value;
		if (!ints.TryGetValue(key, out value)) {
			value = PlayerPrefs.GetInt(key, defaultValue);
			ints[key] = value;
		}
		return value;
	}

	public static void SetInt(string key, int value) {
		ints[key] = value;
		PlayerPrefs.SetInt(key, value);
	}

	public static string GetString(string key, string defaultValue) {
		string value;
		if (!strings.TryGetValue(key, out value)) {
			value = PlayerPrefs.GetString(key, defaultValue);
			strings[key] = value;
		}
		return value;
	}

	public static void SetString(string key, string value) {
		strings[key] = value;
		PlayerPrefs.SetString(key, value);
	}
}
