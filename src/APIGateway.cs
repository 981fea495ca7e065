/*
 * Static entry points that wrap the Cardboard SDK singleton and common Unity calls (resources,
 * quality, scenes, cameras, quit), so other code reaches them through one class. Most Cardboard
 * members are thin getter/setter pairs over Cardboard.SDK, and CardboardInit sets the session
 * defaults. The loops over StereoController or Camera objects change only the ones whose flag
 * differs from the wanted value. Debug logging is gated by one static flag.
 */
using UnityEngine;

public class APIGateway : MonoBehaviour {

	/// <summary>
	/// Gates the Debug.Log calls below; while it is false only the LogWarning calls print.
	/// </summary>
	private static bool printdebug = false;

	/// <summary>
	/// The pair that CardboardDistCorrection maps true and false onto.
	/// </summary>
	private static Cardboard.DistortionCorrectionMethod dc_def =  Cardboard.DistortionCorrectionMethod.Unity;
	private static Cardboard.DistortionCorrectionMethod dc_none = Cardboard.DistortionCorrectionMethod.None;

	[System.Obsolete]
	public static void CardboardForceDirectRendering(){
		#pragma warning disable
		Debug.LogWarning("Direct render enabled");
		#pragma warning restore
		// Objects already in direct mode are skipped, so the debug log lists only the ones
		// changed.
		foreach(StereoController sc in FindObjectsOfType<StereoController>()) {
			if(sc.directRender == true){
				continue;
			}
			if(printdebug){Debug.Log("Force direct render:"+sc);}
			sc.directRender = true;
		}
	}
	[System.Obsolete]
	public static void CardboardForceEffectRendering(){
		#pragma warning disable
		Debug.LogWarning("deprecated");
		#pragma warning restore
		foreach(StereoController sc in FindObjectsOfType<StereoController>()) {
			if(sc.directRender == false){
				continue;
			}
			if(printdebug){Debug.Log("Force effect render:"+sc);}
			sc.directRender = false;
		}
	}

	/// <summary>
	/// Applies the session defaults; every line goes through Cardboard.SDK, so call it once the SDK
	/// exists. The screen is also kept from sleeping for the rest of the app.
	/// </summary>
	public static void CardboardInit(){
		CardboardTapIsTrigger(false);
		Cardboard.SDK.EnableAlignmentMarker = true;
		Cardboard.SDK.NeckModelScale = 0.5f;
		Cardboard.SDK.BackButtonMode = Cardboard.BackButtonModes.Off;
		Cardboard.SDK.StereoScreenScale = 0.75f;
		Screen.sleepTimeout = SleepTimeout.NeverSleep;
	}

	public static void CardboardFixtDrift(bool b){
		Cardboard.SDK.AutoDriftCorrection = b;
	}

	public static bool isCardboardFixDriftEnabled(){
		return Cardboard.SDK.AutoDriftCorrection;
	}

	public static void CardboardDistCorrection(bool b){
		Cardboard.SDK.DistortionCorrection = b ? dc_def : dc_none;
	}

	public static bool isCardboardDistCorrectionEnabled(){
		// Reports true for any method other than None, not only the Unity one set by
		// CardboardDistCorrection(true).
		return !Cardboard.SDK.DistortionCorrection.Equals(dc_none);
	}

	public static bool CardboardMagnetPulled(){
		// Off Android the SDK trigger is not read and the result is always false.
		return GameSettings.isAndroid() ? Cardboard.SDK.Triggered : false;
	}

	protected static void CardboardTapIsTrigger(bool b){
		Cardboard.SDK.TapIsTrigger = b;
	}

	public static void CardboardRecenter(){
		Cardboard.SDK.Recenter();
	}

	public static void CardboardVREnabled(bool b){
		if(printdebug){Debug.Log("CardboardVREnabled:"+b);}
		Cardboard.SDK.VRModeEnabled = b;
	}

	public static bool isCardboardVREnabled(){
		return Cardboard.SDK.VRModeEnabled;
	}

	public static void CardbboardUpdateState(){
		Cardboard.SDK.UpdateState();
	}

	public static Quaternion CardbboardRotation(){
		return Cardboard.SDK.HeadPose.Orientation;
	}

	public static Vector3 CardbboardPosition(){
		return Cardboard.SDK.HeadPose.Position;
	}


	public static void UnityDestroy(GameObject go){
		Destroy(go);
	}

	public static GameObject UnityGetInstance(string path){
		return Instantiate<GameObject>(Resources.Load(path) as GameObject);
	}

	public static Object UnityGetObject(string path){
		return Resources.Load(path);
	}

	public static Material UnityLoadMaterial(string name){
		return Resources.Load(name, typeof(Material)) as Material;
	}

	public static Font UnityLoadFont(string name){
		return Resources.Load(name, typeof(Font)) as Font;
	}

	public static int UnityHardwareAA(){
		return QualitySettings.antiAliasing;
	}

	public static void UnitySetHardwareAA(int i){
		QualitySettings.antiAliasing = i;
	}

	[System.Obsolete]
	public static bool UnityIsGfxQualityLow(){
		// Low means antialiasing off or a quality level index of 0 or 1; e.g. level 2 with 4x AA
		// gives false.
		return QualitySettings.antiAliasing == 0 || !(QualitySettings.GetQualityLevel() > 1);
	}

	public static string UnityGfxGetCurrentQuality(){
		// The current level index selects its name from the project's quality level list.
		return QualitySettings.names[QualitySettings.GetQualityLevel()];
	}

	public static void UnityStartScene(int l){
		Application.LoadLevel(l);
	}

	public static void UnityStartNextScene(){
		// Loads the scene whose build index is one past the loaded one.
		Application.LoadLevel(Application.loadedLevel+1);
	}

	public static int UnityLoadedScene(){
		return Application.loadedLevel;
	}

	public static string UnityLevelName(){
		return Application.loadedLevelName;
	}

	public static void UnityCamerasHDR(bool b){
		foreach(Camera camera in FindObjectsOfType<Camera>()) {
			// Cameras already at the wanted setting are skipped and not logged.
			if(camera.hdr == b){
				continue;
			}
			if(printdebug){Debug.Log(camera+".hdr="+b);}
			camera.hdr = b;
		}
	}

	public static void UnityExit(){
		if(printdebug){Debug.Log("Exiting game");}
		Application.Quit();
	}
}
