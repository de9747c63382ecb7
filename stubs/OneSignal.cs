// Stand-in for the OneSignal push notification SDK (outside code, not available here): nothing is
// sent; notifications and tags are kept here and logged.
using System.Collections;
using System.Collections.Generic;
using System.Text;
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

	static string Describe(object value)
	{
		if (value == null)
			return "null";
		if (value is string)
			return (string)value;
		StringBuilder sb = new StringBuilder();
		IDictionary dict = value as IDictionary;
		if (dict != null)
		{
			sb.Append("{");
			bool first = true;
			foreach (DictionaryEntry e in dict)
			{
				if (!first)
					sb.Append(", ");
				first = false;
				sb.Append(e.Key).Append("=").Append(Describe(e.Value));
			}
			return sb.Append("}").ToString();
		}
		IEnumerable list = value as IEnumerable;
		if (list != null)
		{
			sb.Append("[");
			bool first = true;
			foreach (object item in list)
			{
				if (!first)
					sb.Append(", ");
				first = false;
				sb.Append(Describe(item));
			}
			return sb.Append("]").ToString();
		}
		return value.ToString();
	}
}
