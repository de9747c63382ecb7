/*
 * Deactivates the parent when it leaves view, but only after it has been seen at least once since
 * enable.
 */
using UnityEngine;

public class DisableInvisible : MonoBehaviour {
    bool usado;

    void OnEnable(){
        usado = false;
    }

    void OnBecameVisible() {
        usado = true;
    }

    void OnBecameInvisible() {
        if(usado){
          transform.parent.gameObject.SetActive(false);
        }
        
       
    }
}
