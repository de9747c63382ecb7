// Stand-in for the OneSignal push notification SDK (outside code, not available here): nothing is
// sent; notifications and tags are kept here and logged.
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public static class OneSignal
{
	public static List<Dictionary<string, object>> posted = new List<Dictionary<string, object>>();
	public static Dictionary<string, string> tags = new Dictionary<string, string>();

	public static void PostNotification(Dictionary<string, object> notification)
	{
		if (notification == null)
		{
			Debug.LogError("OneSignal.PostNotification: no notification");
			return;
		}
		posted.Add(notification);
		Debug.Log("OneSignal notification: " + Describe(notification));
	}

	public static void SendTags(Dictionary<string, string> tags)
	{
		if (tags == null)
			return;
		foreach (KeyValuePair<string, string> pair in tags)
			OneSignal.tags[pair.Key] = pair.Value;
		Debug.Log("OneSignal tags: " + Describe(tags));
	}

	public static void Reset()
	{
		posted.Clear();
		tags.Clear();
	}

	static string Describe(IDictionary dict)
	{
		List<string> parts = new List<string>();
		foreach (DictionaryEntry e in dict)
			parts.Add(e.Key + "=" + e.Value);
		return "{" + string.Join(", ", parts) + "}";
	}
}
