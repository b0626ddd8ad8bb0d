using UnityEngine;

/// <summary>
/// Another player's car. NextperManager moves it to the pose that player sent.
/// </summary>
public class GhostCar : MonoBehaviour {
	public string ghostID;
	
	public void changeState(Vector3 carPos, Vector3 carRot, bool hasMiddleWheel, float frontPos, float middlePos, float backPos, Vector3 frontRot, Vector3 middleRot, Vector3 backRot, float localTimer){
		transform.position=carPos;
		transform.eulerAngles=carRot;
		// The wheels are named as CarScript.LoadWheels finds them.
		setWheel("FrontRightWheel",frontPos,frontRot);
		setWheel("BackRightWheel",backPos,backRot);
		if(hasMiddleWheel) setWheel("MidleRightWheel",middlePos,middleRot);
	}
	
	void setWheel(string wheelName, float y, Vector3 rot){
		Transform wheel=transform.FindChild(wheelName);
		if(wheel==null) return;
		wheel.localPosition=new Vector3(wheel.localPosition.x,y,wheel.localPosition.z);
		wheel.localEulerAngles=rot;
	}
}
