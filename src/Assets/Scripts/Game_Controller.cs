/*
 * Spawns a single wave of enemy prefabs at Start. NumberOfEnnemiesPerWave times, it picks a random
 * whole-number point in a square around the origin and instantiates one of four prefabs chosen at
 * random; Update does nothing.
 */
using UnityEngine;

public class Game_Controller : MonoBehaviour {
    public GameObject EnnemyRed;
    public GameObject EnnemyBlue;
    public GameObject EnnemyGreen;
    public GameObject EnnemyYellow;
    public Vector3 spawningValues;
    public float spawnWait;
    public int NumberOfEnnemiesPerWave;

    // Use this for initialization
    void Start () {
        SpawnMoreEnnemies();
    }
	
	// Update is called once per frame
	void Update () {
		
	}
    void SpawnMoreEnnemies()
    {
        for (int i=0; i < NumberOfEnnemiesPerWave; i++)
        {
            // Integer Random.Range excludes the maximum, so each coordinate runs from -10 to 9.
            Vector3 spawnPosition = new Vector3(Random.Range(-10, 10), Random.Range(-10, 10), 0f);
            Quaternion spawnRotation = Quaternion.identity;
            // The roll runs from 1 to 4; here 2 maps to the green prefab and 3 to the blue one.
            switch (Random.Range(1, 5))
            {
                case 1:
                    Instantiate(EnnemyRed, spawnPosition, spawnRotation);
                    break;
                case 2:
                    Instantiate(EnnemyGreen, spawnPosition, spawnRotation);
                    break;
                case 3:
                    Instantiate(EnnemyBlue, spawnPosition, spawnRotation);
                    break;
                case 4:
                    Instantiate(EnnemyYellow, spawnPosition, spawnRotation);
                    break;
                default:
                    break;
            }
        }
    }
}
