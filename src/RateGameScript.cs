/*
 * Shows a rate-the-game popup over the race HUD and hides the HUD's own GUI while it is open.
 * OnGUI draws the panel and two buttons, scaled by CarScript.screenx and screeny. The rate button
 * saves "rated" as 1 and opens the store page. The other button resets Staticinfo.nrKills. Both
 * buttons play the tap sound, restore the HUD GUI and destroy the popup.
 */
using UnityEngine;

public class RateGameScript : MonoBehaviour {

	Texture2D rateTexture;
	public GUIStyle rate;
	public GUIStyle noRate;
	public float xx;
	public float yy;

	AudioClip tap;
	AudioSource _as;

	// Use this for initialization
	void Start () {
		rateTexture = Resources.Load ("Grafica/Hud/game_over/having fun") as Texture2D;
		HUD_car.disableGui = true;
		audio.mute = Meniu_all.sound;
		_as = GameObject.Find("SFX").GetComponent("AudioSource") as AudioSource;
		tap = Resources.Load ("Sounds/Button Tap") as AudioClip;
	}
	
	void OnGUI () {
		GUI.depth = 0;
		GUI.DrawTexture (new Rect (Screen.width/2 - 263 * CarScript.screenx, Screen.height/2 - 210 * CarScript.screeny, 562 * CarScript.screenx, 384 * CarScript.screeny), rateTexture);

		if (GUI.Button (new Rect (250 * CarScript.screenx , 370* CarScript.screeny , 232*CarScript.screenx, 79*CarScript.screeny), "",rate)) {
			_as.PlayOneShot (tap);
			PlayerPrefs.SetInt("rated", 1);
			HUD_car.disableGui = false;

			Application.OpenURL ("market://details?id=com.example.cargame14");
			Destroy(this.gameObject);
		}

		if (GUI.Button (new Rect (515 * CarScript.screenx , 370* CarScript.screeny , 232*CarScript.screenx, 79*CarScript.screeny), "",noRate)) {
			_as.PlayOneShot (tap);
			HUD_car.disableGui = false;
			Staticinfo.nrKills = 0;
			Destroy(this.gameObject);
		}
	}
}
