using UnityEngine;

public class Boom : MonoBehaviour {
	
	float time;
	public AudioSource X;
	public AudioSource Y;

// Use this for initialization
void Start () 
{ 
		// Integer Range excludes the top, so crash1 to crash6 and driver1 to driver11.
		int nr = Random.Range(1,7);
	
		time = Time.time;
	X.PlayOneShot((AudioClip)Resources.Load("Sound/crashes/crash" + nr)) ; 
		nr = Random.Range(1,12);
		Y.PlayOneShot((AudioClip)Resources.Load("Sound/crashes/driver" + nr));
}

// Update is called once per frame 
void Update () { 
	// Removed just over one second after start.
	if(time+1 < Time.time)
		{
			Destroy(this.gameObject);
		}

} 
}
