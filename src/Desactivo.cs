/*
 * Deactivates any collider entering this trigger tagged Disparo, Enemigo or AtaEne; colliders with
 * other tags are ignored.
 */
using UnityEngine;

public class Desactivo : MonoBehaviour {

    void OnTriggerEnter(Collider bala)
    {
        if (bala.CompareTag("Disparo"))
        {
            bala.gameObject.SetActive(false);
        }
        if (bala.CompareTag("Enemigo"))
        {
            bala.gameObject.SetActive(false);
        }
        if (bala.CompareTag("AtaEne"))
        {
            bala.gameObject.SetActive(false);
        }
    }
}
