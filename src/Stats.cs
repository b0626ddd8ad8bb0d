using UnityEngine;

public class Stats : MonoBehaviour {
    
   public static double  CurrentTime;
public static int coins;
	// Use this for initialization
	void Start () {
		// Static field, so every Stats start resets the shared count to 0.
		coins=0;
	}
	
	// Update is called once per frame
	void Update () {

	}
}
