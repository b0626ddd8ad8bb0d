/*
 * Keeps this object trailing the BikeChasis. Start records the initial offset between the two, and
 * Update re-applies that offset every frame with a fixed extra shift.
 */
using UnityEngine;

public class CarMovement : MonoBehaviour {

public GameObject BikeChasis;

private float diffX;
private float diffY;
private float diffZ;

	// Use this for initialization
	void Start ()
    {		
        diffX = BikeChasis.transform.position.x - transform.position.x;
        diffY = BikeChasis.transform.position.y - transform.position.y;
        diffZ = BikeChasis.transform.position.z - transform.position.z;
	}
	
	// Update is called once per frame
	void Update ()
    {
        // Example: with the chassis at x 10 and diffX 3, x becomes 6; y sits 2.5 higher than the
        // recorded offset.
        transform.position = new Vector3(BikeChasis.transform.position.x - diffX - 1, BikeChasis.transform.position.y - diffY + 2.5f, BikeChasis.transform.position.z - diffZ);
	}
}
