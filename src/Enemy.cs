using UnityEngine;

public class Enemy : MonoBehaviour
{
    //positions are looked up by tag when the script starts
    public Transform playerPosition;
    /// <summary>
    /// Both targets need tagged objects in the scene, or Start throws.
    /// </summary>
    public Transform dreamCatcherCenterPosition;

    //Target
    public Transform positionCible;

    public float speed = 2.5f;

    // Use this for initialization
    void Start()
    {
        playerPosition = GameObject.FindGameObjectWithTag("playerPos").transform;
        dreamCatcherCenterPosition = GameObject.FindGameObjectWithTag("dreamCatcherPos").transform;

        positionCible = playerPosition;
    }

    public void goTowardPlayer(){
        positionCible = playerPosition;
    }

    public void goTowardDreamCatcher()
    {
        positionCible = dreamCatcherCenterPosition;
    }

    void OnCollisionEnter(Collision col)
    {

        // An enemy that reaches the dream catcher's center is caught and leaves the dream catcher's
        // list, so attirer and revert don't reach it once destroyed; the center stays.
        if(col.gameObject.tag == "dreamCatcherPos"){
            GameObject.FindGameObjectWithTag("dreamCatcher").GetComponent<DreamCatcher>().enemies.Remove(gameObject);
            Destroy(gameObject);
        }
    }

    // Update is called once per frame
    void Update()
    {

        float step = speed * Time.deltaTime;

        // MoveTowards never overshoots the target; at 2.5 units per second and 60 fps the step is
        // about 0.042.
        transform.position = Vector3.MoveTowards(transform.position, positionCible.position, step);
    }
}
