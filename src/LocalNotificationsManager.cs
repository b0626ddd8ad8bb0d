using UnityEngine;

/// <summary>
/// Start is empty, so this component currently schedules nothing.
/// </summary>
public class LocalNotificationsManager : MonoBehaviour {

	// Use this for initialization
	void Start () {
	
	}
}
