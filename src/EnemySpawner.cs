using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class EnemySpawner : MonoBehaviour
{
    //prefab of the gameObect
    public GameObject enemyPrefab;

    //position of the smoke transform
    public Transform enemySpawner;

    /// <summary>
    /// Found by tag in Start.
    /// </summary>
    public DreamCatcher dc;

    //timeout between spawns
    public float timeout = 4f;

    // Use this for initialization
    void Start()
    {
        //get the dreamCatcher class
        dc = GameObject.FindGameObjectWithTag("dreamCatcher").GetComponent<DreamCatcher>(); 
        print("Starting spawning" + Time.time);

        StartCoroutine(WaitAndSpawn(timeout));

        print("Before WaitAndSpawn Finishes " + Time.time);
    }

    IEnumerator WaitAndSpawn(float waitTime)
    {
        

        // Spawns forever, one enemy every waitTime seconds; the first appears after one full wait,
        // not at start.
        while(true)
        {
            // suspend execution for waitTime seconds
            yield return new WaitForSeconds(waitTime);
            print("created enemy " + Time.time);

            //instantiate enemy gameObject
            Quaternion rotation = Quaternion.Euler(90, 180, 0);

            // The enemy spawns at this object's own position, not at the enemySpawner transform.
            GameObject gO = Instantiate(enemyPrefab, transform.position, rotation);

            //add to list of enemies
            dc.addToList(gO);

        }

        
    }
	
	void Update () {
		
	}
}
