/*
 * One car's pose as sent to other players: the body's position and rotation, plus a height and
 * rotation for the front, middle and back wheels, with a flag for whether the middle one exists. A
 * single instance can be refilled for each update.
 */
using UnityEngine;

/// <summary>
/// The car state sent to the other players, in the order NextperManager serializes it.
/// </summary>
public class DataType {
	public enum ActionType { update }
	
	public ActionType myAction;
	public string action;
	public Vector3 carPosition;
	public Vector3 carRotation;
	public bool middleWheel;
	public float frontWheelPosition;
	public float middleWheelPosition;
	public float backWheelPosition;
	public Vector3 frontWheelRotation;
	public Vector3 middleWheelRotation;
	public Vector3 backWheelRotation;
	
	/// <summary>
	/// Every field except myAction is overwritten; only the string action changes the action.
	/// </summary>
	public void modifyAll(string _action, Vector3 _carPosition, Vector3 _carRotation, bool _middleWheel, float _frontPos, float _middlePos, float _backPos, Vector3 _frontRot, Vector3 _middleRot, Vector3 _backRot){
		action=_action;
		carPosition=_carPosition;
		carRotation=_carRotation;
		middleWheel=_middleWheel;
		frontWheelPosition=_frontPos;
		middleWheelPosition=_middlePos;
		backWheelPosition=_backPos;
		frontWheelRotation=_frontRot;
		middleWheelRotation=_middleRot;
		backWheelRotation=_backRot;
	}
}
