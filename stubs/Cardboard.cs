// Stand-in for the Cardboard SDK, which needs a phone's sensors and screen: only the settings and
// calls that APIGateway uses. No device is read; the head pose stays where it was set.
using UnityEngine;

public class Cardboard {
	public enum DistortionCorrectionMethod { None, Native, Unity }
	public enum BackButtonModes { Off, On }

	public class Pose {
		public Quaternion Orientation = Quaternion.identity;
		public Vector3 Position;
	}

	public static Cardboard SDK { get; } = new Cardboard();

	public bool VRModeEnabled = true;
	public bool EnableAlignmentMarker;
	public bool TapIsTrigger = true;
	public bool AutoDriftCorrection = true;
	public float NeckModelScale = 1;
	public float StereoScreenScale = 1;
	public BackButtonModes BackButtonMode = BackButtonModes.On;
	public DistortionCorrectionMethod DistortionCorrection = DistortionCorrectionMethod.Unity;
	/// <summary>Whether the trigger was pulled this frame; the host sets it.</summary>
	public bool Triggered;
	public Pose HeadPose { get; } = new Pose();

	public void Recenter() {
		HeadPose.Orientation = Quaternion.identity;
	}

	/// <summary>Reads the device for this frame; there is none, so the state stays as it is.</summary>
	public void UpdateState() { }
}

public class StereoController : MonoBehaviour {
	public bool directRender;
}
