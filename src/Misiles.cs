/*
 * Drives a homing missile. On enable it picks the nearest "Enemigo"-tagged object, falling back to
 * theend when there is none. A coroutine then turns it toward that target, with Slerp scaled by
 * damping, while moving it forward at drivespeed until it is within 0.05. Hitting an Enemigo,
 * EndBala or Bosses trigger, or stopping at rest, calls death, which spawns the colision effect
 * from the pool and deactivates the missile.
 */
using UnityEngine;
using System.Collections;

public class Misiles : MonoBehaviour {

    [SerializeField]
    private Transform target;
    [SerializeField]
    private Transform theend;
    [SerializeField]
    private float drivespeed = 40.0f;
    [SerializeField]
    private float damping = 5.0f;
    public string colision;
    Rigidbody miBody;
    bool activado;

    void Awake()
    {
        miBody = GetComponent<Rigidbody>();
    }

    void OnEnable()
    {
        activado = false;
        gameObject.layer = UnityConstants.Layers.Balas;
        SelectTarget();
    }

    void SelectTarget()
    {
            // A new search runs when the missile is below world z 20 or has no live target.
            // Squared distances rank targets in the same order as true distances without a square
            // root.
            if (transform.position.z < 20 || target == null || target.gameObject.activeInHierarchy != true)
            {
                float nearestDistanceSqr = Mathf.Infinity;
                foreach (GameObject enemigo in GameObject.FindGameObjectsWithTag("Enemigo"))
                {
                    float distanceSqr = ( enemigo.transform.position - transform.position).sqrMagnitude;
                    if (distanceSqr < nearestDistanceSqr)
                    {
                        nearestDistanceSqr = distanceSqr;
                        target = enemigo.transform;
                    }
                }
            }
        
        if (target == null)
        {
            target = theend;
        }
        StartCoroutine(Atacando(target));
    }

    IEnumerator Atacando(Transform target)
    {
        if (target)
        {
            while (Vector3.Distance(transform.position, target.position) > 0.05f)
            {
                  activado = true;
                  if (target != null)
                  {
                      Quaternion rotation = Quaternion.LookRotation(target.position - transform.position);
                      transform.rotation = Quaternion.Slerp(transform.rotation, rotation, Time.deltaTime * damping);
                      transform.Translate(Vector3.forward * Time.deltaTime * drivespeed);
                  }
                  else
                  {
                      SelectTarget();
                  }
                  if (target.gameObject.activeInHierarchy != true)
                  {
                      // This assigns the coroutine's own parameter, so the loop keeps running but
                      // now steers toward theend.
                      target = theend;
                  }
                yield return null;
            }
        }
        if (target == null)
        {
            target = theend;
        }
        if (target.tag == "Player")
        {
            target = theend;
        }

        // Movement is done with Translate, so this needs the Rigidbody at rest and at least one
        // pass of the steering loop.
        if (miBody.velocity == Vector3.zero && activado == true)
        {

            death();
        }
        
    }

    void OnTriggerEnter(Collider c)
    {
        if (c.CompareTag("Enemigo") || c.CompareTag("EndBala") || c.CompareTag("Bosses"))
        {
            death();
        }
    }

    void death()
    {
        // Stops the steering coroutine first so it no longer moves the missile after deactivation.
        StopAllCoroutines();
        PoolManager.Spawn(colision, transform.position, Quaternion.Euler(0f, 0f, 0f));
        gameObject.SetActive(false);
    }
}
