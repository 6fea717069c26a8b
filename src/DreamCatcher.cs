/*
 * Keeps the list of spawned enemies and three pools of tagged reward objects, which start hidden
 * and are revealed one at a time as they are bought. Start finds the game engine and every tagged
 * reward object, recording each one and deactivating it. GameEngine's buy methods then call the
 * activate methods, and the counters those methods advance are read back by GameEngine as purchase
 * counts for click and timed income. Clicks on this object are passed to GameEngine.gotClicked.
 * EnemySpawner fills the enemy list through addToList, and attirerEnemy pulls every listed enemy
 * to the center for two seconds before sending them back toward the player.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using UnityEngine;

public class DreamCatcher : MonoBehaviour
{

    //list of enemies
    public List<GameObject> enemies;

    //lists of gameObject to activate or deactivate

    public List<GameObject> plumeBleuReals;
    public List<GameObject> crystalReals;
    public List<GameObject> groupePlumesReals;
    //index of these lists

    public int plumeBleuRealIndex;
    public int crystalRealIndex;
    public int groupePlumesRealsIndex;

    //game engine object
    public GameEngine ge;
 
	public void addToList(GameObject enemy){
		print("adding enemy");
		enemies.Add(enemy);
	}

    void Start()
    {
        ge = GameObject.FindGameObjectWithTag("gameEngine").GetComponent<GameEngine>();

        // Assigning a new list drops anything added before Start ran; the spawner's first add
        // comes only after its timeout has passed.
        enemies = new List<GameObject>();
        plumeBleuReals = new List<GameObject>();
        crystalReals = new List<GameObject>();
        groupePlumesReals = new List<GameObject>();

        GameObject[] plumeBleuReal = GameObject.FindGameObjectsWithTag("plumeBleuReal");
        foreach(GameObject gO in plumeBleuReal)
        {
            plumeBleuReals.Add(gO);
            // Each object is stored before it is hidden because tag lookups return only active
            // objects, so a hidden one could not be found again.
            gO.active = false;    
        }

        GameObject[] crystalReal = GameObject.FindGameObjectsWithTag("crystalReal");
        foreach (GameObject gO in crystalReal)
        {
            crystalReals.Add(gO);
            gO.active = false;
        }

        GameObject[] groupePlumesReal = GameObject.FindGameObjectsWithTag("groupePlumesReal");
        {
            foreach(GameObject gO in groupePlumesReal){
                groupePlumesReals.Add(gO);
                gO.active = false;
            }
        }
       
    
    }

    void Update()
    {
		
    }

    void OnMouseDown(){
        print("Click DreamCatcher");
        ge.gotClicked();
    }

    //use for the attirrer Enemy skill
    void attirer(){
        foreach (GameObject gO in enemies)
        {
            Enemy enemy = gO.GetComponent<Enemy>();
            enemy.goTowardDreamCatcher();
        }
    }
    void revert()
    {
        foreach (GameObject gO in enemies)
        {
            Enemy enemy = gO.GetComponent<Enemy>();
            enemy.goTowardPlayer();
        }
    }

    void attirerEnemy(){
        print("Starting attirerEnemy" + Time.time);
        attirer();
        // If this is called again within two seconds, the earlier coroutine still fires and sends
        // enemies back to the player early.
        StartCoroutine(WaitAndRevert(2.0f));
    }
    IEnumerator WaitAndRevert(float waitTime)
    {
        yield return new WaitForSeconds(waitTime);
        revert();
        print("revert() " + Time.time);
    }

    //activate a game object of type "plume bleu"
    public void activatePlumeBleuReal(){

        // The index still advances once the pool is used up, so it counts purchases rather than
        // visible objects. For example, with three plume objects the fifth purchase shows nothing
        // but raises the index to 5, and income still rises.
        if(plumeBleuRealIndex < plumeBleuReals.Count){
            plumeBleuReals[plumeBleuRealIndex].active = true; 
        }
        plumeBleuRealIndex++;
    }

    //activate a game object of type "Crystal"
    public void activateCrystalReal()
    {

        if (crystalRealIndex < crystalReals.Count)
        {
            crystalReals[crystalRealIndex].active = true;
        }
        crystalRealIndex++;
    }

    //activate a game object of type "groupe plumes"
    public void activateGroupePlumesReal()
    {

        if (groupePlumesRealsIndex < groupePlumesReals.Count)
        {
            groupePlumesReals[groupePlumesRealsIndex].active = true;
        }
        groupePlumesRealsIndex++;
    }
}
