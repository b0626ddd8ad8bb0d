/*
 * Finish trigger that waits for the "Car" object and then moves itself once to x = 1900 at the
 * car's y and z. When the car enters, it saves prefs, marks HUD_car complete and plays the win
 * sound. In multi mode it first calls playerDied(0).
 */
using UnityEngine;

public class FinishScript : MonoBehaviour {
GameObject car;
float posi;
	// Use this for initialization
	void Start () {
		car = GameObject.FindGameObjectWithTag("Car");
	}
	bool once;
	// Update is called once per frame
	void Update () {
	if (car ==null){
			car = GameObject.FindGameObjectWithTag("Car");
	}
	else
		if (!once){
			transform.position = new Vector3(1900,car.transform.position.y,car.transform.position.z);
			once = true;
	}
	}

void OnTriggerEnter(Collider other) 
    {
if (	(other.transform.parent != null && other.transform.parent.name.Contains("CAR")) ||  other.tag=="Car"){
if (PlayerPrefs.GetString("gameMode") =="multi"){
			NextperManager.playerDied(0);
			
		}
	Meniu_all.writePrefs();
	HUD_car.complete  = true;
	HUD_car.audios.PlayWin();

   
    }}
	
	void ReportScore (long score, string leaderboardID) {
		Debug.Log ("Reporting score " + score + " on leaderboard " + leaderboardID);
			Social.ReportScore (score, leaderboardID, success => {
				Debug.Log(success ? "Reported score successfully" : "Failed to report score");
			});
	}
}
