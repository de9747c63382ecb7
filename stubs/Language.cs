// Stand-in for the localization plugin's Language class (outside code, not available here):
// texts come from Resources "Languages/<code>" as KEY=text lines; the chosen code lives in
// PlayerPrefs under "Language" so it survives a scene reload.
using System.Collections.Generic;
using UnityEngine;

public static class Language
{
	const string PrefKey = "Language";
	const string DefaultCode = "en";

	static Dictionary<string, Dictionary<string, string>> cache = new Dictionary<string, Dictionary<string, string>>();

	public static string Get(string key)
	{
		string code = PlayerPrefs.GetString(PrefKey, DefaultCode);
		Dictionary<string, string> table = Load(code);
		if (table == null)
		{
			Debug.LogError("Language: no strings for '" + code + "'");
			return key;
		}
		string text;
		if (key != null && table.TryGetValue(key, out text))
			return text;
		Debug.LogWarning("Language: no text for key '" + key + "' in '" + code + "'");
		return key;
	}

	public static void SwitchLanguage(string code)
	{
		if (string.IsNullOrEmpty(code) || Load(code) == null)
		{
			Debug.LogError("Language: no language file for '" + code + "', keeping " + PlayerPrefs.GetString(PrefKey, DefaultCode));
			return;
		}
		PlayerPrefs.SetString(PrefKey, code);
	}

	static Dictionary<string, string> Load(string code)
	{
		Dictionary<string, string> table;
		if (cache.TryGetValue(code, out table))
			return table;

		TextAsset asset = Resources.Load<TextAsset>("Languages/" + code);
		if (asset == null)
			return null;

		table = new Dictionary<string, string>();
		string[] lines = asset.text.Replace("\r", string.Empty).Split('\n');
		foreach (string line in lines)
		{
			if (line.Trim().Length == 0 || line.TrimStart().StartsWith("#"))
				continue;
			int eq = line.IndexOf('=');
			if (eq <= 0)
				continue;
			string key = line.Substring(0, eq).Trim();
			if (key.Length > 0)
				table[key] = line.Substring(eq + 1);
		}
		cache[code] = table;
		return table;
	}
}
