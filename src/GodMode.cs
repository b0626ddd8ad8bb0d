/*
 * Holds game-wide settings and selections in static fields that any script can read without a
 * reference. Start only refreshes the sound, music and tilt values from PlayerPrefs.
 */
using UnityEngine;

public class GodMode : MonoBehaviour {
	
	/// <summary>
	/// A fixed default data string; DATE, declared below with no initializer, starts as null.
	/// </summary>
	public static string DATE0 = "bike1#Bike_1#100#true@bike2#Bike_2#3000#false@bike3#Bike_3#3000#false@bike4#Bike_4#3000#false@bike5#Bike_5#3000#false@bike6#Bike_6#5500#false" +
        "$pack1#Pack1#1000#true#sublocation1!Map!100!true%sublocation2!Map2!600!false%sublocation3!Map3!600!false%sublocation4!Map4!600!false%sublocation5!Map5!600!false%sublocation6!Map6!600!false" +
        "@pack2#Pack2#1000#true#sublocation1!Map!100!true%sublocation2!Map2!600!false%sublocation3!Map3!600!false%sublocation4!Map4!600!false%sublocation5!Map5!600!false%sublocation6!Map6!600!false" +
        "@pack3#Pack3#3000#false#sublocation1!Map!100!true%sublocation2!Map2!600!false%sublocation3!Map3!600!false%sublocation4!Map4!600!false%sublocation5!Map5!600!false%sublocation6!Map6!600!false" +
        "@pack4#Pack4#3000#false#sublocation1!Map!100!true%sublocation2!Map2!600!false%sublocation3!Map3!600!false%sublocation4!Map4!600!false%sublocation5!Map5!600!false%sublocation6!Map6!600!false" +
        "@pack5#ALl#5100#false#" +
        "$power1#Power1#3000#false@power2#Power2#3000#false@power3#Power3#3000#false@Power4#Bike_40#50000#false@Power5#Bike_50#50000#false@Power6#Bike_6#3000#false";
     public static string DATE;
     /// <summary>
     /// Location, SubLocation and PowerUp start at -1, while Bike defaults to 0.
     /// </summary>
     public static int Location = -1;
     public static int SubLocation = -1;
     public static int PowerUp = -1;
     public static int Bike;
     public static bool PowerUpActiv1 = false;
     public static bool PowerUpActiv2 = false;
     public static bool PowerUpActiv3 = false;
     public static bool PowerUpActiv4 = false;
     public static bool PowerUpActiv5 = false;
     public static bool PowerUpActiv6 = false;
     public static bool life = false;
     public static bool checkpoint = false;
     public static bool tron = false;
     /// <summary>
     /// Six flags, all false until set.
     /// </summary>
     public static bool[] PUA = new bool[6];
     /// <summary>
     /// The Sound class applies this value to AudioListener.volume.
     /// </summary>
     public static float Music = 0.7f;
     public static float Sound = 0.7f;
     public static float Tilt = 1f;
        
     public static float speedUp = 1f;
 	 public static float speedDown = 1f;
 	 public static float Bonus = 1f;
          public static int COINS;
          public static int meniu = 1;
        void Start()
        {
            // The defaults passed here match the field initializers, so values read before Start
            // or with no saved key are the same 0.7, 0.7 and 1.
            Sound = PlayerPrefs.GetFloat("SoundVal", 0.7f);
            Music = PlayerPrefs.GetFloat("MusicVal", 0.7f);
            Tilt = PlayerPrefs.GetFloat("TiltVal", 1f);
        }
}
