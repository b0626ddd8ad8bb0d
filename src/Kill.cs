/*
 * Detects the driver touching terrain, waits four seconds, then ends the run by resetting fuel and
 * position tracking, playing game-over audio and, in multiplayer, reporting the crash. Dead blocks
 * repeat triggers during the wait, and CarR clears the death flags.
 */
using UnityEngine;
using System.Collections;

public class Kill : MonoBehaviour {
	
	public static bool Dead = false;
	
	Vector3 poz;
	Vector3 rot;
	public GameObject Car;
	public WheelCollider FrontLeftWheel;
	public WheelCollider FrontRightWheel;
	public WheelCollider BackLeftWheel;
	public WheelCollider BackRightWheel;
	public GameObject OmCap;
	private Vector3 OmPoz;
    
	public static bool cardead;
	public static bool reallydie;
	
    void Start () {

        poz = Car.transform.position;
		rot = Car.transform.eulerAngles;
    }

    void OnTriggerEnter(Collider other)
    {
		//die man
		if(other.collider.gameObject.tag == "Teren" && Dead == false)
		{
			print ("die motherfucker"+Staticinfo.nrKills);
			// Counts crashes; reaching 3 makes Kill_car eligible to show the rating prompt.
			Staticinfo.nrKills++;
			 HUD_car.audios.PlayCrash();
		JointLimits limits = new JointLimits();
		print(limits);
		limits.min = -50;
		limits.max = 50;
			reallydie = true;
			if(PlayerPrefs.GetString("gameMode")=="multi")
				{
					HUD_car.showAd();
				}
		StartCoroutine(WaitToDie());
		}
    }
	
	void OnTriggerExit(Collider other)
	{
		
	}

		public void Kill_car()
		{
			HUD_car.audios.Stop();
		 cardead = true;
		HUD_car.end_game = true;
		HUD_car.audios.PlayGameOver();
		// The prompt needs at least three crashes, no saved rated flag and a mode other than
		// multi.
		if(Staticinfo.nrKills>=3)
		if(PlayerPrefs.GetInt("rated",0)==0)
		if(PlayerPrefs.GetString("gameMode") != "multi") {Instantiate(Resources.Load("RateGame"));}
	}
		IEnumerator waitToShowAd()
		{
			yield return new WaitForSeconds(0.2f);
			HUD_car.showAd();
		}
	IEnumerator WaitToDie()
	{
		// Set before the wait, so any further terrain hits within the four seconds are ignored.
		Dead = true;
        yield return new WaitForSeconds(4);
			// reallydie is set at each crash and never cleared in this class, so this branch runs
			// after every wait.
			if(reallydie == true)
			{
		CarScript.fuel = 100;
				HUD_car.end_game = true;
		Dead = false;
		Car.GetComponent<HUD_car>().Pozitie_max = Car.GetComponent<HUD_car>().Pozitie_start;
		CarScript.restarted = true;
		Kill_car();
		if(PlayerPrefs.GetString("gameMode") == "single")
		{
			HUD_car.showAd();
		}
				if(PlayerPrefs.GetString("gameMode") == "multi")
				{
					NextperManager.sendReliableData( "crash");
					NextperManager.playerDied( 0);
				}
			}
	}
		public void CarR()
		{
			CarScript.fuel = 100;
			Dead = false;
			CarScript.restarted = true;
		cardead = false;
	}
}
