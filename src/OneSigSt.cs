using System.Collections.Generic;
using UnityEngine;

/// <summary>
/// Push notifications: the "gift ready" push for the gift timer, and the player's tags.
/// </summary>
public class OneSigSt : MonoBehaviour {

	public void PostNotification (int segundos) {
		Dictionary<string, object> aviso = new Dictionary<string, object>();
		aviso["contents"] = Language.Get("FREEG");
		aviso["send_after"] = UnbiasedTime.Instance.Now().AddSeconds(segundos).ToUniversalTime().ToString("u");
		OneSignal.PostNotification(aviso);
	}

	public void SendCosas () {
		Dictionary<string, string> tags = new Dictionary<string, string>();
		tags["Monos"] = PlayerPrefs.GetInt("Monos").ToString();
		tags["Piedras"] = PlayerPrefs.GetInt("Piedras").ToString();
		tags["Partidas"] = PlayerPrefs.GetInt("Partidas").ToString();
		OneSignal.SendTags(tags);
	}
}
