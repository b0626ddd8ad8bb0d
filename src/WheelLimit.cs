/*
 * Each frame, copies WhTexture's Y position onto this object, keeping its own X and Z.
 */
using UnityEngine;


public class WheelLimit : MonoBehaviour {
	
	public GameObject WhTexture;
	void Start () {
	
	
	}
	
	
	void Update () {
	
			transform.position=new Vector3(transform.position.x,WhTexture.transform.position.y,transform.position.z);
	
	}
}
