/*
 * Each time this is enabled, it moves the object backwards along its local z at smoothing units
 * per second until it is within 0.05 of Destino. Passing world z -159.49 teleports it to a fixed
 * start point, so the trip can repeat.
 */
using UnityEngine;
using System.Collections;

public class BackNew : MonoBehaviour
{
    public Transform Destino;
    public float smoothing;

    void OnEnable()
    {
        StartCoroutine(GoDestino());
    }

    IEnumerator GoDestino()
    {       
        while (Vector3.Distance(transform.position, Destino.position) > 0.05f)
        {
            transform.Translate(-Vector3.forward * Time.deltaTime * smoothing);
            if (transform.position.z < -159.49f)
            {               
                Reset();
            }
            yield return null;
        }
    }

    void Reset()
    {
        transform.position = new Vector3(86.2f, 10.3f, 339.9f);
    }
}
