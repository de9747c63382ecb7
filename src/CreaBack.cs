/*
 * Lays out scenery as a row of pooled tiles of the escenario prefab picked by queEscena. Awake
 * calls PoolManager.ReciclePool on each named scene pool. Start spawns six tiles end to end along
 * z. Each DoUpdate call adds one tile ahead and moves this object forward by one tile.
 */
using UnityEngine;
using UnityEngine.Advertisements;


public class CreaBack : MonoBehaviour {
    Vector3 pos1 = new Vector3(-20f, -35.3f, -18.3f);
	public float tileSizeZ;
	SpriteRenderer ancho;
	public Color backColor;
	public GameObject[] escenario;
	public int queEscena;

	void Awake(){
		PoolManager.ReciclePool("EsceBatm");
		PoolManager.ReciclePool("EsceBatmGrey");
		PoolManager.ReciclePool("EsceBatmRare");

		PoolManager.ReciclePool("EsceIron");
		PoolManager.ReciclePool("EsceIronGrey");
		PoolManager.ReciclePool("EsceIronNeo");

		PoolManager.ReciclePool("EsceJakku");
		PoolManager.ReciclePool("EsceJakkuGrey");
		PoolManager.ReciclePool("EsceJakkuRare");

		PoolManager.ReciclePool("EsceMario");
		PoolManager.ReciclePool("EsceMarioGrey");
		PoolManager.ReciclePool("EsceMarioOscu");
		PoolManager.ReciclePool("EsceMarioRare");

		PoolManager.ReciclePool("EsceMine");
		PoolManager.ReciclePool("EsceMineBrown");
		PoolManager.ReciclePool("EsceMineRare");

		PoolManager.ReciclePool("EsceStar");
		PoolManager.ReciclePool("EsceStarGrey");
		PoolManager.ReciclePool("EsceStarRed");

	}
	
	// Use this for initialization
	void Start () {
        PoolManager.Spawn(escenario[queEscena], pos1, Quaternion.identity);
		// The color and the tile length are read from the prefab, not from the spawned copy.
		ancho = escenario[queEscena].GetComponentInChildren<SpriteRenderer>();
		backColor = ancho.color;
			
        tileSizeZ = ancho.bounds.size.z;

        // With tileSizeZ 10, the tiles sit at z -18.3, -8.3, 1.7, 11.7, 21.7 and 31.7, and the
        // next DoUpdate spawns one at 41.7.
        for (int i =0; i < 5; i++){
            pos1.z += tileSizeZ;
            PoolManager.Spawn(escenario[queEscena], pos1, Quaternion.identity);  
        }

	}

    public void DoUpdate(){
            pos1.z += tileSizeZ;
			transform.position = new Vector3 (transform.position.x, transform.position.y, transform.position.z + tileSizeZ);
			PoolManager.Spawn(escenario[queEscena], pos1, Quaternion.identity);
	}

}
