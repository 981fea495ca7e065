using UnityEngine;

/// <summary>
/// Sits on the camera: where it is and where it looks, and turns it through UnityControl.
/// </summary>
public class Controller : MonoBehaviour {
	/// <summary>
	/// Turn of btnL/btnR, in the units of RotateView's y (UnityControl multiplies it by its sensitivity).
	/// </summary>
	const float BTNSTEP = 5f;

	private static Transform cam;
	private static float azimuth = 0;
	private static float elevation = 0;

	void Awake () {
		cam = this.transform;
	}

	public static Transform getCameraTransform(){
		return cam;
	}

	public static Vector3 getPosition(){
		return cam.position;
	}

	public static float getAzimuth(){
		return azimuth;
	}

	public static float getElevation(){
		return elevation;
	}

	/// <summary>
	/// Takes the angles from the camera, after UnityControl has turned it.
	/// </summary>
	public static void triggerUpdate(){
		azimuth = cam.eulerAngles.y;
		elevation = cam.eulerAngles.x;
	}

	/// <summary>
	/// Queues a turn: x is pitch, y is the horizontal turn.
	/// </summary>
	public static void RotateView(float x, float y){
		UnityControl.dx(x);
		UnityControl.dy(y);
	}

	public static void btnL(){
		RotateView(0, -BTNSTEP);
	}

	public static void btnR(){
		RotateView(0, BTNSTEP);
	}
}
