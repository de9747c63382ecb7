using UnityEngine;
using System.Collections;

/// <summary>
/// Spins the object about its Y axis while enabled. Each step lerps from the current rotation to 30
/// degrees further over 0.5 s, about 60 degrees per second. darle is never set true here, so steps
/// repeat until OnDisable stops them and resets rotation to identity.
/// </summary>
public class RotateHelice : MonoBehaviour {
    bool darle;
    float giraVel = 30.0f;
     

    void OnEnable()
    {
        darle = false; 
        StartCoroutine(RotateMe(Vector3.up * giraVel, 0.5f));
    }

    public IEnumerator RotateMe(Vector3 byAngles, float inTime)
    {
        while (darle == false)

        {
            var fromAngle = transform.rotation;
            var toAngle = Quaternion.Euler(transform.eulerAngles + byAngles);
            {
                // t grows by deltaTime / inTime, so one 30-degree step takes about inTime seconds.
                for (float t = 0f; t < 1f; t += Time.deltaTime / inTime)
                {

                    transform.rotation = Quaternion.Lerp(fromAngle, toAngle, t);
                    yield return null;
                }
            }
        }
    }

    void OnDisable()
    {
        StopAllCoroutines();
        transform.rotation = Quaternion.Euler(0, 0, 0);
    }
}
