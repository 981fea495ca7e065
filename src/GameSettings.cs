/*
 * Tells whether the engine reports the game as running on Android.
 */
using UnityEngine;

public class GameSettings {

	public static bool isAndroid(){
		return Application.platform == RuntimePlatform.Android;
	}
}
