using UnityEngine;

/// <summary>
/// Moves a projectile toward GestorCosas.miBoss at a constant speed set as Rigidbody velocity.
/// Pause sets the velocity to zero; resume recomputes the direction from current positions, so the
/// shot re-aims at the target's new place. It deactivates off screen and unsubscribes from both
/// events on disable.
/// </summary>
public class Shooting : MonoBehaviour
{
    public Rigidbody projectile;
    private Transform target;
    public Transform end;

    public float speed = 20;

    private void Start()
    {
        target = GestorCosas.miBoss.transform;
    }

    void OnEnable()
    {
        GestorCosas.EnPausa += enPausa;
        GestorCosas.Jugando += enJuego;

        transform.rotation = Quaternion.Euler(new Vector3(0, 0, 0));
        gameObject.layer = UnityConstants.Layers.Balas;
        // OnEnable runs before Start on first activation, so the target is looked up here too; end
        // is the fallback.
        if (target == null)
        {
            target = GestorCosas.miBoss.transform;
        }

        if (target == null)
        {
            target = end;
        }

        projectile.velocity = (target.position - transform.position).normalized * speed;
    }

    void enPausa()
    {
        projectile.velocity = Vector3.zero;
    }

    void enJuego()
    {
        projectile.velocity = (target.position - transform.position).normalized * speed;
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
