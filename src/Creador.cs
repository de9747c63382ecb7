/*
 * While its renderer is visible, it spawns a pooled Suelo1 half a unit below itself every frame
 * and steps 3 units along world z. When the renderer becomes invisible, construir turns false,
 * which ends the building loop. It then drifts along its local forward at smoothing units per
 * second until visible again.
 */
using System.Collections;
using UnityEngine;
using System.Collections.Generic;

public class Creador : MonoBehaviour
{
    public string Suelo1;
    public string Suelo2;
    bool construir;
    public float smoothing = 1;

    void OnBecameVisible()
    {
        construir = true;
        StartCoroutine(Construyendo());
        StopCoroutine(Retrocede());
    }

   
    void OnEnable()
    {
    }

    IEnumerator Construyendo()
    {
        while (construir == true)
        {
            Vector3 MyPositionc = transform.position;
            MyPositionc.y -= 0.5f;
           PoolManager.Spawn(Suelo1, MyPositionc, Quaternion.Euler(0f, 3.0f, 0f));
            // A fixed 3-unit step per frame, not scaled by frame time, so build speed follows
            // frame rate.
            transform.position = new Vector3(transform.position.x, transform.position.y, transform.position.z + 3);
            yield return null;
        }
    }

    void SacaLargos()
    {
       PoolManager.Spawn(Suelo1, transform.position, Quaternion.Euler(0f, 3.0f, 0f));
    }

    IEnumerator Retrocede()
    {
        while (construir == false)
        {
            transform.Translate(Vector3.forward * Time.deltaTime * smoothing);
            yield return null;
        }
    }

    void OnBecameInvisible()
    {
        construir = false;
        StartCoroutine(Retrocede());
        StopCoroutine(Construyendo());
    }
}
