using UnityEngine;

public class MultiplayerSetup {
	// Set once an opponent has joined a network session.
	public static bool haveOpp = false;
}
