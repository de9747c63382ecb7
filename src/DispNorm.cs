/*
 * Drives a fired bullet: each enable clears its Rigidbody velocity and pushes it forward with
 * speed as force. It stops on GestorCosas pause and gets a fresh push on resume. It deactivates
 * itself when off screen and unsubscribes in OnDisable, so a reused bullet holds one subscription.
 */
using UnityEngine;

public class DispNorm : MonoBehaviour
{
    public float speed;
    public string impacto;
    public AudioClip impact;
    public Rigidbody miBody;

    void OnEnable()
    {
        GestorCosas.EnPausa += enPausa;
        GestorCosas.Jugando += enJuego;
   
        miBody.velocity = Vector3.zero;
        gameObject.layer = UnityConstants.Layers.Balas;

        miBody.AddForce(transform.TransformDirection(Vector3.forward) * speed);
    }

    void enPausa()
    {
        miBody.velocity = Vector3.zero;
    }

    void enJuego()
    {
        miBody.AddForce(transform.TransformDirection(Vector3.forward) * speed);
    }

    void OnBecameInvisible()
    {
        gameObject.SetActive(false);
    }

    private void OnDisable()
    {
        GestorCosas.EnPausa -= enPausa;
        GestorCosas.Jugando -= enJuego;
    }
}
