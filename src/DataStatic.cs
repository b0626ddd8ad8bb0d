using UnityEngine;

/// <summary>
/// Game state shared between the car's scripts.
/// </summary>
public class DataStatic {
	public static bool end_game;
	public static int coin_Hit;
	public static int flip;
	
	// Set by Wheel_All each frame from its ground ray.
	public static bool onAirFL, onAirFR, onAirBL, onAirBR;
	
	public static WheelCollider WC_1, WC_2, WC_3, WC_4;
	
	/// <summary>
	/// True while all four wheels are in the air.
	/// </summary>
	public static bool isonair {
		get { return onAirFL && onAirFR && onAirBL && onAirBR; }
	}
}
