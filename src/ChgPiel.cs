/*
 * Shows a model as unlocked or locked based on the PlayerPrefs int keyed by its GameObject name: 1
 * swaps in the Abierto material and enables rotation and animation; any other value uses Cerrado
 * and stops them. The key is captured in Awake, so renaming a locked special object to "???" does
 * not change the key later OnEnable calls read. Objects flagged soyB8 also recolour suB8 and leave
 * their Animation untouched.
 */
using UnityEngine;

public class ChgPiel : MonoBehaviour {

    public Material Abierto;
    public Material Cerrado;
    public SkinnedMeshRenderer miPiel;
    string MiName;
    int SuLock;
    public bool soyB8;
    public MeshRenderer suB8;
    public bool special;
    RotateHelice miRota;
    Animation miAnima;


    void Awake ()
    {
        miAnima = GetComponent<Animation>();
        miRota = GetComponent<RotateHelice>();
        MiName = gameObject.name;
        SuLock = PlayerPrefs.GetInt(MiName);
    }
	
	void OnEnable ()
    {
        SuLock = PlayerPrefs.GetInt(MiName);
        if (SuLock == 1)
        {
            if(miRota != null)
                miRota.enabled = true;
            miPiel.material = Abierto;
            if (soyB8)
            {
                suB8.material = Abierto;
            }
            if (!soyB8)
            {
                miAnima.enabled = true;
            }
            
        }
        else
        {
            miPiel.material = Cerrado;
            if (soyB8)
            {
                suB8.material = Cerrado;
            }             
            if (special)
            {
                gameObject.name = "???";
                PlayerPrefs.GetInt(MiName, 1);
            }
            if (miRota != null)
                miRota.enabled = false;
            if(miRota != null)
            {
                miRota.StopAllCoroutines();
            }
            if (!soyB8)
            {
                miAnima.enabled = false;
            }
             
        }
	}
}
