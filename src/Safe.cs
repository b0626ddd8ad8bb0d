/*
 * When RBody is in the air and enters a "Teren" trigger, its fall and backward speeds are capped
 * at 15.
 */
using UnityEngine;

public class Safe : MonoBehaviour {

	public GameObject RBody;
	void OnTriggerEnter(Collider other)
	{
		
		if(	other.collider.gameObject.tag=="Teren")
		{
			if(DataStatic.isonair){
				if(RBody.rigidbody.velocity.y < -15)
				{
					RBody.rigidbody.velocity = new Vector3(RBody.rigidbody.velocity.x,-15,RBody.rigidbody.velocity.z);
				}
				if(RBody.rigidbody.velocity.x < -15)
				{
					RBody.rigidbody.velocity = new Vector3(-15, RBody.rigidbody.velocity.y,RBody.rigidbody.velocity.z);
				}
			}

		}
		
	}

}
