/*
 * Spawns the player's car when a level starts. The mode comes from the PlayerPrefs key "gameMode",
 * and the checkpoints saved for the loaded level are read from Staticinfo. In multiplayer, or when
 * no checkpoints exist, the car is created at once, but only if this instance is neither network
 * client nor server. Otherwise, in single player, OnGUI shows a menu for starting at the beginning
 * or at any checkpoint. Picking an entry calls InstantiateCar and sets stop, which hides the menu.
 * Update scrolls the menu with vertical touch drags.
 */
using UnityEngine;
using System.Collections;

public class TestScene : MonoBehaviour {
	
	bool checkpointquestion;
	
	bool isSinglePlayer;
	float screenh, screenw;
	public Vector2 scrollPosition = Vector2.zero;
	
	Texture2D SelectCheckpoint;
	Texture2D blue_button;
	Texture2D SelectCheckpointTaiat;
	public GUIStyle checkpointStyle;
	Font Barthowheel28;
	
	float pzx;
	
	public GUISkin Skin;
	
	private GameObject mmSfx;
	
	ArrayList checkpoints;
	
	bool stop=false;
	bool start=false;
	void Start () {
		if(PlayerPrefs.GetString("gameMode")=="multi")
		{
			isSinglePlayer=false;
		}
		else
		{
			isSinglePlayer=true;
		}
		mmSfx = new GameObject();
		mmSfx.AddComponent("AudioSource");
		Meniu_all.sound=bool.Parse(PlayerPrefs.GetString("sound", "false"));
		mmSfx.audio.mute =	Meniu_all.sound;															  	
		mmSfx.audio.playOnAwake = false;		
		mmSfx.audio.clip = Resources.Load("Sounds/Button Tap") as AudioClip;	
		
		checkpoints=Staticinfo.getCheckpoints(Application.loadedLevelName);
		if(checkpoints!=null && !isSinglePlayer)
        {
	        // One backward pass of adjacent swaps moves the smallest x to the front without fully
	        // sorting. For example, x values 5,3,8,1 become 1,5,3,8. Because the list is
	        // Staticinfo's own, this also changes what getCheckpoint returns.
	        for (int write = checkpoints.Count - 1; write > 0; write--)  
		   {  
		       if ( ((Vector2)checkpoints[write]).x < ((Vector2)checkpoints[write - 1]).x)
		       {     
		         object holder = checkpoints[write - 1];  
		         checkpoints[write - 1] = checkpoints[write];  
		         checkpoints[write] = holder;                  
		        }
		   }
        }
        LoadResources();
        // Screen.height and Screen.width are ints, so the division truncates before the value is
        // stored. For example, 1080/16 gives 67, not 67.5. All GUI rectangles are laid out in
        // these sixteenths.
        screenh = Screen.height/16;
		screenw = Screen.width/16;
		if(Staticinfo.getCheckpoints(Application.loadedLevelName)==null || !isSinglePlayer)
		{
			if(!Network.isClient && !Network.isServer)
			{
				InstantiateCar();
			}
		}
		else if(isSinglePlayer)
		{
			checkpointquestion=true;
		}
		Skin=(GUISkin)Resources.Load("Grafica/Skin");
	}
	void LoadResources()
	{
		SelectCheckpoint=(Texture2D)Resources.Load("Grafica/Ingame/Checkpoint/SelectCheckpoint");
		blue_button=(Texture2D)Resources.Load("Grafica/Ingame/Checkpoint/blue_button");
		SelectCheckpointTaiat=(Texture2D)Resources.Load("Grafica/Ingame/Checkpoint/SelectCheckpointTaiat");
		Barthowheel28=(Font)Resources.Load("Grafica/Hud/Fonturi/Barthowheel28");	
		checkpointStyle.font=Barthowheel28;
		checkpointStyle.alignment=TextAnchor.MiddleCenter;
		checkpointStyle.normal.background=blue_button;
		checkpointStyle.normal.textColor=Color.white;
	}
	
	IEnumerator Start1()
	{
		print("Ajuge1.1");
		stop=true;
		print("Ajuge1.2");
		yield return new WaitForSeconds(0.5f);
		print("Ajuge2");
		InstantiateCar(0,1);
		print("Ajuge3");
		checkpointquestion=false;
	}
	/// <summary>
	/// Starts at the default spawn point (0,1). Setting stop removes the menu on the next OnGUI
	/// call.
	/// </summary>
	void Start1_1()
	{
		print("Ajuge1.1");
		stop=true;
		print("Ajuge1.2");
		print("Ajuge2");
		InstantiateCar(0,1);
		print("Ajuge3");
		checkpointquestion=false;
	}
	
	IEnumerator Start2(Vector2 pos)
	{
		stop=true;
		yield return new WaitForSeconds(0.5f);
		InstantiateCar(pos.x,pos.y+5);
		HUD_car.checkpoint_inst=true;
		HUD_car.checkpoint_val=pos.x;
		checkpointquestion=false;
	}
	/// <summary>
	/// Spawns 5 units above the saved checkpoint and passes its x to HUD_car.
	/// </summary>
	void Start2_2(Vector2 pos)
	{
		stop=true;
		InstantiateCar(pos.x,pos.y+5);
		HUD_car.checkpoint_inst=true;
		HUD_car.checkpoint_val=pos.x;
		checkpointquestion=false;
	}
	/// <summary>
	/// Stores the spawn position and Euler rotation in HUD_car statics.
	/// </summary>
	void InstantiateCar (float x=0, float y=1) {
		print("x==== "+x);
		Quaternion rotatie = new Quaternion(0.02435357f,0.7066885f,-0.02435342f, 0.7066861f);
		Vector3 pozitiecar=new Vector3(x,y,0);
		Object.Instantiate(Resources.Load(Car.pathToInstantiate(Meniu_all.carSelected)),pozitiecar,rotatie);
		HUD_car.initialPosition=pozitiecar;
		HUD_car.initialRotation=rotatie.eulerAngles;
	}
	
	/// <summary>
	/// The checkpoint question: start from the beginning or from one of the saved checkpoints. The
	/// car spawns at once, so the answer works while a game over has left the time scale at 0.
	/// </summary>
	void OnGUI () {
		if(checkpointquestion && !stop)
		{
			GUI.skin=Skin;
			GUI.DrawTexture(new Rect(screenw*3,screenh,screenw*10,screenh*14),SelectCheckpoint);
			// Every button moves with scrollPosition.y, so a touch drag scrolls the whole list.
			if(GUI.Button(new Rect(screenw*5,screenh*4+scrollPosition.y,screenw*6,screenh*1.5f),"Start",checkpointStyle))
			{
				mmSfx.audio.Play();
				Start1_1();
			}
			for(int i=0;i<checkpoints.Count;i++)
			{
				Vector2 pos=(Vector2)checkpoints[i];
				// Checkpoint i sits in row 6+2i; for example, i=2 is at screenh*10. The label
				// rounds x to whole metres.
				if(GUI.Button(new Rect(screenw*5,screenh*(6+2*i)+scrollPosition.y,screenw*6,screenh*1.5f),"Checkpoint "+pos.x.ToString("0")+" m",checkpointStyle))
				{
					mmSfx.audio.Play();
					Start2_2(pos);
				}
			}
			// Drawn after the buttons, so buttons scrolled upward pass beneath this header strip.
			GUI.DrawTexture(new Rect(screenw*3,screenh,screenw*10,screenh*2.5f),SelectCheckpointTaiat);
		}
	}
	
	void Update () {
		if(Input.touchCount > 0)
        {
    	if(Input.touches[0].phase == TouchPhase.Moved )
        {     
        
           // Only a moving first touch scrolls; its vertical delta is added directly in pixels.
           scrollPosition.y+=Input.touches[0].deltaPosition.y; start=true;
        }
        else
        {
        	 start=false;
        	 
        }
    	}
	}
}
