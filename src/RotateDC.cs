using UnityEngine;

public class RotateDC : MonoBehaviour
{
    //direction of the rotation
    public int rotateDir = 1;

    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {
        // Turns 10 degrees per second around Y, direction set by rotateDir.
        transform.Rotate(Vector3.up * rotateDir, Time.deltaTime * 10.0f);
        
        print(transform.rotation.y);

        // rotation.y is the quaternion component, not an angle, so these bounds are quaternion
        // values. Dropping below 0.68 or reaching 0.705 flips the direction.
        if (transform.rotation.y <= 0.68){
            rotateDir = -1;
        }
        else if (transform.rotation.y >= 0.705)
        {
            rotateDir = 1;
        }
    }
}
