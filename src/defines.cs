/*
 * Holds two static flags shared across scripts, both starting false.
 */
using UnityEngine;


public class defines {

	public static bool removeAds = false;
	public static bool initOnlyOnce = false;
}
