using UnityEngine;

/// <summary>
/// The game's sound effects, on the "SFX" object. Each effect plays once through that object's
/// AudioSource, so it is muted as that source is; the engine loops on a source of its own.
/// </summary>
public class AudioScript : MonoBehaviour {
	AudioSource sfx;
	AudioSource engine;
	
	void Awake () {
		sfx = GetComponent<AudioSource>();
		engine = gameObject.AddComponent("AudioSource") as AudioSource;
		engine.clip = (AudioClip)Resources.Load("Sounds/Engine");
		engine.loop = true;
		engine.playOnAwake = false;
		engine.mute = sfx.mute;
	}
	
	void Start () {
		engine.Play();
	}
	
	void PlayClip(string clip){
		sfx.PlayOneShot((AudioClip)Resources.Load("Sounds/" + clip));
	}
	
	public void PlayHitCoin(){ PlayClip("Hit Coin"); }
	public void PlayHitFuel(){ PlayClip("Hit Fuel"); }
	public void PlayCrash(){ PlayClip("Crash"); }
	public void PlayGameOver(){ PlayClip("Game Over"); }
	public void PlayWin(){ PlayClip("Win"); }
	public void PlayCreak(){ PlayClip("Creak"); }
	public void PlayDropped(){ PlayClip("Dropped"); }
	public void PlayBrake(){ PlayClip("Brake"); }
	public void PlayLevelComplete(){ PlayClip("Level Complete"); }
	
	public float GetEnginePitch(){
		return engine.pitch;
	}
	
	public void SetEnginePitch(float pitch){
		engine.pitch = pitch;
	}
	
	public void Stop(){
		engine.Stop();
	}
}
