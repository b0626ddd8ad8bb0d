/*
 * Each frame, fits a visual wheel to its WheelCollider. It casts a ray down the collider's axis
 * for suspension distance plus radius. On a hit, the wheel sits one radius above the ground; on a
 * miss, it hangs at full suspension extension. The GameObject's name selects which DataStatic
 * airborne flag this wheel updates. Landing after time in the air triggers creak or drop sounds
 * through HUD_car.audios. The creak flags are static and shared by all wheel instances, so sound
 * decisions depend on the other wheels.
 */
using UnityEngine;


public class Wheel_All : MonoBehaviour {
	
	public GameObject SlipPrefab;


	public WheelCollider CorrespondingCollider;
 
	private float RotationValue;
	
	public static bool onAirFR;
	public static bool onAirBL;
	public static bool onAirBR;
	public static bool onAirFL = false;
	
	public static bool onAir;
	
	public static bool playCreak1, playCreak2, playDropped, playCreak3, playCreak4;
	
	RaycastHit hit;
	

void Start()
{
}
 
WheelHit CorrespondingGroundHit;
 
void Update() 
{ 
	 Vector3 ColliderCenterPoint = CorrespondingCollider.transform.TransformPoint( CorrespondingCollider.center ); 
	if( Physics.Raycast( ColliderCenterPoint, -CorrespondingCollider.transform.up, out hit , CorrespondingCollider.suspensionDistance + CorrespondingCollider.radius ) )
	{
	transform.position = hit.point + ( CorrespondingCollider.transform.up * CorrespondingCollider.radius );	
	
	 switch(name)
	{
	case "FrontLeftWheel":
	// Plays once the front wheels land after both have been airborne, since playCreak3 and
	// playCreak4 are set by the front-left and front-right misses.
	if(playCreak3 && playCreak4 && !onAirFL)
		{
			HUD_car.audios.PlayCreak();
			playCreak3=false; playCreak4=false;
		}
		DataStatic.onAirFL=false;
		break;
	case "FrontRightWheel":
		DataStatic.onAirFR=false;
		break;
	case "BackLeftWheel":
		DataStatic.onAirBL=false;
		break;
	case "BackRightWheel":
		// The rear creak needs both rear flags set and a speed of 7 or less. Faster landings are
		// left to the dropped sound instead.
		if(playCreak1 && playCreak2 && !onAirBL && CarScript.carVelocity<=7) 
		{
			HUD_car.audios.PlayCreak();
			playCreak1=false; playCreak2=false;
		}
		DataStatic.onAirBR=false;
		break;
	}
									
			// playedFirst belongs to each instance, so every wheel plays the dropped sound once at
			// its first ground contact.
			if(!playedFirst) 
			{
			 HUD_car.audios.PlayDropped();
			 playedFirst=true;
			}
			// Requires all four wheels to be grounded and a speed above 7.
			if(!DataStatic.onAirBL && !DataStatic.onAirFL && !DataStatic.onAirFR && !DataStatic.onAirBR && playDropped && CarScript.carVelocity>7) 
			{
				
				HUD_car.audios.PlayDropped();
				playDropped=false;
			}
	}
	else
	{
		
	transform.position = ColliderCenterPoint - ( CorrespondingCollider.transform.up * CorrespondingCollider.suspensionDistance ); 
	end_time=Time.time;
	
	 switch(name)
	{
	case "FrontLeftWheel":
		playCreak3=true;
		DataStatic.onAirFL=true;
		break;
	case "FrontRightWheel":
		playCreak4=true;
		DataStatic.onAirFR=true;
		break;
	case "BackLeftWheel":
		playCreak1=true;
		DataStatic.onAirBL=true;
		break;
	case "BackRightWheel":
		DataStatic.onAirBR=true;
		playCreak2=true;
		break;
	}
	}
		
	
	
	transform.rotation = CorrespondingCollider.transform.rotation *  Quaternion.Euler (RotationValue, CorrespondingCollider.steerAngle, 0f);
	// 360/60 is integer 6, so this is degrees per second from rpm. For example, 100 rpm over a
	// 0.02 s frame adds 12 degrees.
	RotationValue += CorrespondingCollider.rpm * ( 360 / 60 ) * Time.deltaTime; 
	CorrespondingCollider.GetGroundHit( out CorrespondingGroundHit ); 
} 

bool playedFirst=false;
float stat_time=0, end_time=0, value_pos;

}
