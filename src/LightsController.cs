/*
 * At scene start, chooses one of two ambient colours and shows or hides a light object, based on
 * the saved useDynamicLight preference.
 */
using UnityEngine;

public class LightsController : MonoBehaviour {
	public Vector4 ambientWithDynamicLight;
	public Vector4 ambienNoDynamicLight;
	public GameObject light;
	// Use this for initialization
	void Start () {
		float a = 0;
		float b = 0;
		float c=0;
		float d=0;
		// Only a stored value of exactly 1 takes this branch; a missing key reads as 0.
		if (PlayerPrefs.GetInt("useDynamicLight",0) == 1) {
			// Components are entered on a 0 to 255 scale and divided into Color's 0 to 1 range, so
			// 128 gives about 0.5.
			a=ambientWithDynamicLight.x/255f;
			b=ambientWithDynamicLight.y/255f;
			c=ambientWithDynamicLight.z/255f;
			d=ambientWithDynamicLight.w/255f;
			light.SetActive(true);
		} else {
			a=ambienNoDynamicLight.x/255f;
			b=ambienNoDynamicLight.y/255f;
			c=ambienNoDynamicLight.z/255f;
			d=ambienNoDynamicLight.w/255f;
			light.SetActive(false);
		}
		RenderSettings.ambientLight = new Color (a, b, c, d);
	}
	
	// Update is called once per frame
	void Update () {
	}
}
