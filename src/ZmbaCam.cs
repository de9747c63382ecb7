using UnityEngine;

/// <summary>
/// Shakes the camera about its rest place while enabled, and puts it back when disabled.
/// </summary>
public class ZmbaCam : MonoBehaviour {

	public float fuerza = 0.3f;
	Vector3 reposo;

	void Awake () {
		reposo = transform.localPosition;
	}

	void Update () {
		transform.localPosition = reposo + new Vector3(Random.Range(-fuerza, fuerza), 0f, Random.Range(-fuerza, fuerza));
	}

	void OnDisable () {
		transform.localPosition = reposo;
	}
}
