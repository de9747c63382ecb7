using UnityEngine;

/// <summary>
/// The hero. While enabled it follows the pointer on the play plane ("TipoControl" 0: to the
/// touched point, 1: by the drag), fires from the pool, picks up gems and dies on touching an
/// enemy or an enemy shot.
/// </summary>
public class ControlHero : MonoBehaviour {

	public int decorado;
	public string Disparo = "Disparo";
	// Pools of the rented weapons 1, 2 and 3 ("WeaponActual").
	public string[] Armas = new string[0];
	public float RatioDisp = 0.25f;
	public float velocidad = 30f;
	float nextFire;
	int TipoControl;
	bool arrastrando;
	Vector3 ultimoToque;

	void OnEnable () {
		TipoControl = PlayerPrefs.GetInt("TipoControl");
		arrastrando = false;
	}

	void Update () {
		if (Input.GetMouseButton(0)) {
			Vector3 toque = Camera.main.ScreenToWorldPoint(new Vector3(Input.mousePosition.x, Input.mousePosition.y, 10f));
			toque.y = transform.position.y;
			if (TipoControl == 1) {
				if (arrastrando) {
					transform.position += toque - ultimoToque;
				}
				ultimoToque = toque;
				arrastrando = true;
			} else {
				transform.position = Vector3.MoveTowards(transform.position, toque, velocidad * Time.deltaTime);
			}
		} else {
			arrastrando = false;
		}
		if (Time.time > nextFire) {
			nextFire = Time.time + RatioDisp;
			PoolManager.Spawn(Arma(), transform.position, transform.rotation);
		}
	}

	/// <summary>
	/// The rented weapon while its "Tipo" flag is 1, else the basic shot.
	/// </summary>
	string Arma () {
		int arma = PlayerPrefs.GetInt("WeaponActual");
		if (arma >= 1 && arma <= Armas.Length && PlayerPrefs.GetInt("Tipo" + arma) == 1) {
			return Armas[arma - 1];
		}
		return Disparo;
	}

	/// <summary>
	/// Triggers reach disabled scripts too, so a stopped hero neither picks up nor dies again.
	/// </summary>
	void OnTriggerEnter (Collider otro) {
		if (!enabled) { return; }
		if (otro.CompareTag("Gema")) {
			otro.gameObject.SetActive(false);
			MasterCore.misDiam++;
		}
		if (otro.CompareTag("AtaEne") || otro.CompareTag("Enemigo")) {
			enabled = false;
			FindObjectOfType<GestorCosas>().Estadeando(GestorCosas.Estados.Morir);
		}
	}
}
