/*
 * Shows the static message for four seconds each time another script sets startTimer. Update
 * consumes the flag and restarts a coroutine that hides the label; OnGUI draws the label while it
 * is shown.
 */
using System.Collections.Generic;
using System.Collections;
using UnityEngine;
public class ShowMultiplayerMessages : MonoBehaviour
{

	public static bool startTimer;
	private bool displayMessage;
	//GUI message style
	public GUIStyle messageStyle;
	private float sizeX,sizeY;
	public static string message;

	void Start ()
	{
		startTimer = false;
		displayMessage = false;
		// Sizes are scaled from a 1024x768 layout to the current screen.
		sizeX = Screen.width/1024.0f;
		sizeY = Screen.height/768.0f;
		message = string.Empty;

		initGUIStyle ();
	}

	private void initGUIStyle()
	{
		
		Texture2D aux = Resources.Load("Grafica/Ingame/Checkpoint/blue_button1") as Texture2D;
		Font fnt = Resources.Load("Grafica/Hud/Fonturi/Barthowheel40")as Font;
		
		
		
		messageStyle.normal.background = aux;
		messageStyle.normal.textColor = Color.white;
		messageStyle.font = fnt;
		// The font size follows screen height, so it is 26 at 768 pixels high.
		messageStyle.fontSize 	 = (int)(26*sizeY);
		messageStyle.fontStyle = FontStyle.Bold;
		messageStyle.alignment = TextAnchor.MiddleCenter;
		
		
		
		
	}
	void Update ()
	{
		if (startTimer)
		{
			// The running coroutine is stopped first, so a new message during display gets a full
			// four seconds instead of ending early.
			StopCoroutine("stopDisplayMessage");
			startTimer = false;
			displayMessage = true;
			StartCoroutine ("stopDisplayMessage");
		}
	}
	IEnumerator stopDisplayMessage()
	{
		yield return new WaitForSeconds (4);
		displayMessage = false;
	}

	void OnGUI()
	{
		if (displayMessage)
		{
			GUI.Label (new Rect(10*sizeX, 180*sizeY, 230*sizeX, 50*sizeY), message, messageStyle);
		}

	}
}
