using UnityEngine;

public class ActivateLight : MonoBehaviour {
	public Light myLight;
	bool status;
	// Use this for initialization
	void Start () {
		// The light starts off regardless of its scene setting, keeping status and enabled in
		// step.
		myLight.enabled = false;
		status = false;
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnGUI(){
		
		// The button is 200 pixels wide, centred horizontally, and each click flips the light.
		if(GUI.Button(new Rect(Screen.width/2 - 100, 10, 200, 100), "Change light Status!")){
			if(!status){
				myLight.enabled = true;
				status = true;
			}else if(status){
				myLight.enabled = false;
				status = false;
			}
		}
		
	}
}
