/*
 * Launches a physics bullet along its forward direction on enable. It is retired when it hits an
 * enemy, an obstacle or a boss, or when it leaves the screen.
 */
using UnityEngine;

public class DisDiago : MonoBehaviour {
    public float speed;
	public string impacto;
	public AudioClip impact;
	public Rigidbody miBody;

    void OnEnable() {
        // Velocity is cleared first so a re-enabled bullet does not keep its old motion when the
        // new push is added.
        miBody.velocity = Vector3.zero;
        gameObject.layer = UnityConstants.Layers.Balas;
		
		miBody.AddForce(transform.TransformDirection(Vector3.forward) * speed);
    }
  void OnTriggerEnter(Collider tocado)
    {
        if (tocado.CompareTag("Enemigo")){
			// Each of the three tags gets the same impact effect, sound and deactivation.
			PoolManager.Spawn(impacto, transform.position, transform.rotation);
			AudioSource.PlayClipAtPoint(impact, transform.position);
          gameObject.SetActive(false);
        }
		if(tocado.CompareTag("Obstacle")){
			PoolManager.Spawn(impacto, transform.position, transform.rotation);
			AudioSource.PlayClipAtPoint(impact, transform.position);
          gameObject.SetActive(false);
        }
		if(tocado.CompareTag("Bosses")){
			PoolManager.Spawn(impacto, transform.position, transform.rotation);
			AudioSource.PlayClipAtPoint(impact, transform.position);
          gameObject.SetActive(false);
        }
    }
    void OnBecameInvisible(){
        gameObject.SetActive(false);
    }
}
