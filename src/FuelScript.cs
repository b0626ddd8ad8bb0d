/*
 * When the car enters this fuel pickup's trigger, it plays a sound, sets CarScript.fuel to 100 and
 * destroys itself.
 */
using UnityEngine;

public class FuelScript : MonoBehaviour {
public Quaternion rotation;


	void OnTriggerEnter(Collider collision){
	if ( collision.collider.gameObject.transform.parent != null && collision.collider.gameObject.transform.parent.name.Contains("CAR"))
	{
		//AUDIO
		HUD_car.audios.PlayHitFuel();
		
		CarScript.fuel = 100;
		DestroyObject(gameObject);
	}}
}
