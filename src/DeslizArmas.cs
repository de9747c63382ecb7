using UnityEngine;

/// <summary>
/// Weapon shop. EligeWP rents the weapon in "WeaponActual" for 24 h; BuyTiempo clears its
/// "Tipo" flag once "TimerAmar" has run out.
/// </summary>
public class DeslizArmas : MonoBehaviour {

	public void EligeWP () {
		int arma = PlayerPrefs.GetInt("WeaponActual");
		PlayerPrefs.SetInt("Tipo" + arma, 1);
		// Stored as BuyTiempo stores its timestamps: the string of DateTime.ToBinary.
		PlayerPrefs.SetString("TimerAmar" + arma, UnbiasedTime.Instance.Now().AddHours(24).ToBinary().ToString());
	}
}
