/*
 * Mouse-look and keyboard rotation for the object it sits on, turning yaw by steps and setting
 * pitch and roll from clamped totals each LateUpdate. Other code adds rotation through the static
 * dy and dx, whose sums are used once and then reset.
 */
using UnityEngine;

public class UnityControl : MonoBehaviour {

	private static float y = 0;
	
	public static void dy(float y){
		UnityControl.y += y;
	}

	private static float x = 0;
	
	public static void dx(float x){
		UnityControl.x += x;
	}

	[Header("Mouse/Keyboard")]
	public float sensitivityX = 4F;
	public float sensitivityY = 4F;
	public float sensitivityZ = 45F;

	[Header("Clamps")]
	public float minimumY = -60F;
	public float maximumY = 60F;
	public float minimumZ = -45F;
	public float maximumZ = 45F;

	private float rotationY = 0F;
	private float rotationZ = 0F;

	public bool captureMouseInEditor = true;

	private void LateUpdate() {
		// Holding Alt returns before the reset, so queued dy/dx amounts carry over to the next
		// frame.
		if(Input.GetKey(KeyCode.LeftAlt) || Input.GetKey(KeyCode.RightAlt)) return;
		float rotationX = Input.GetAxis("Horizontal") + y;
		if(!GameSettings.isAndroid() && captureMouseInEditor){
				rotationX += Input.GetAxis("Mouse X");
				rotationY += Input.GetAxis("Mouse Y") * sensitivityY;
				// Roll is replaced each frame, not summed, so it returns to zero whenever that
				// axis reads zero.
				rotationZ = Input.GetAxis("Mouse Z") * sensitivityZ;
		}
		rotationY += x * sensitivityY;
		rotationY = Mathf.Clamp (rotationY, minimumY, maximumY);
		rotationZ = Mathf.Clamp (rotationZ, minimumZ, maximumZ);

		transform.Rotate (0, rotationX * sensitivityX, 0);
		transform.localEulerAngles = new Vector3(-rotationY, transform.localEulerAngles.y, rotationZ);
		Controller.triggerUpdate();
		x = 0;
		y = 0;
	}
}
