/*
 * Checks that APIGateway calls pass settings to Cardboard.SDK and to engine statics, and that they
 * read them back. These tests share static state: the SDK instance, Application.platform and
 * levels, Resources.assets, QualitySettings and the scene list. For that reason parallel runs are
 * disabled, and a test that changes the platform sets it back.
 */
using System;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public class GatewayTests {
	[Fact]
	public void CardboardSettingsReachTheSdk() {
		// SDK is one shared instance, so whatever these calls set stays set for the later tests.
		Cardboard sdk = Cardboard.SDK;
		APIGateway.CardboardInit();
		// These are the values CardboardInit must write. SceneTests checks the 0.75 screen scale
		// again, after Main.
		Assert.False(sdk.TapIsTrigger);
		Assert.True(sdk.EnableAlignmentMarker);
		Assert.Equal(0.5f, sdk.NeckModelScale);
		Assert.Equal(Cardboard.BackButtonModes.Off, sdk.BackButtonMode);
		Assert.Equal(0.75f, sdk.StereoScreenScale);
		Assert.Equal(SleepTimeout.NeverSleep, Screen.sleepTimeout);
		APIGateway.CardboardFixtDrift(false);
		Assert.False(APIGateway.isCardboardFixDriftEnabled());
		APIGateway.CardboardDistCorrection(false);
		Assert.False(APIGateway.isCardboardDistCorrectionEnabled());
		APIGateway.CardboardDistCorrection(true);
		Assert.True(APIGateway.isCardboardDistCorrectionEnabled());
		APIGateway.CardboardVREnabled(false);
		Assert.False(APIGateway.isCardboardVREnabled());
		APIGateway.CardboardVREnabled(true);
		Assert.True(APIGateway.isCardboardVREnabled());
		// The pose is written straight onto the SDK before the update, so the rotation and
		// position read afterwards must be exactly these.
		sdk.HeadPose.Orientation = new Quaternion(0, 1, 0, 0);
		sdk.HeadPose.Position = new Vector3(1, 2, 3);
		APIGateway.CardbboardUpdateState();
		Assert.Equal(new Quaternion(0, 1, 0, 0), APIGateway.CardbboardRotation());
		Assert.Equal(new Vector3(1, 2, 3), APIGateway.CardbboardPosition());
		APIGateway.CardboardRecenter();
		// Recentering resets only the orientation to identity.
		Assert.Equal(Quaternion.identity, APIGateway.CardbboardRotation());
	}

	[Fact]
	public void MagnetPullCountsOnlyOnAndroidWithTheTrigger() {
		Cardboard.SDK.Triggered = true;
		// The trigger alone is not enough; a pull counts only once the platform is Android.
		Assert.False(APIGateway.CardboardMagnetPulled());
		Application.platform = RuntimePlatform.Android;
		Assert.True(APIGateway.CardboardMagnetPulled());
		Cardboard.SDK.Triggered = false;
		Assert.False(APIGateway.CardboardMagnetPulled());
		// The platform is static, so it is put back for the other tests.
		Application.platform = RuntimePlatform.LinuxPlayer;
	}

	[Fact]
	public void DistortionReadsEnabledForAnyMethodButNone() {
		// Native must read as enabled and None as disabled. The first test already covered the
		// Unity method.
		Cardboard.SDK.DistortionCorrection = Cardboard.DistortionCorrectionMethod.Native;
		Assert.True(APIGateway.isCardboardDistCorrectionEnabled());
		Cardboard.SDK.DistortionCorrection = Cardboard.DistortionCorrectionMethod.None;
		Assert.False(APIGateway.isCardboardDistCorrectionEnabled());
	}

	[Fact]
	public void ForcedRenderingLeavesEveryControllerInTheModeAsked() {
		// b starts in direct mode and a does not. Both must end direct after forcing, then both
		// effect.
		StereoController a = new GameObject("A").AddComponent<StereoController>();
		StereoController b = new GameObject("B").AddComponent<StereoController>();
		b.directRender = true;
		APIGateway.CardboardForceDirectRendering();
		Assert.True(a.directRender && b.directRender);
		APIGateway.CardboardForceEffectRendering();
		Assert.False(a.directRender || b.directRender);
	}

	[Fact]
	public void EngineSettingsReachTheEngine() {
		GameObject prefab = new GameObject("Prefab");
		Resources.assets["Prefabs/Prefab"] = prefab;
		GameObject clone = APIGateway.UnityGetInstance("Prefabs/Prefab");
		Assert.Equal("Prefab(Clone)", clone.name);
		// The object is the loaded asset itself, not a clone.
		Assert.Same(prefab, APIGateway.UnityGetObject("Prefabs/Prefab"));
		// A GameObject asked for as a material gives null, because Load checks the type.
		Assert.Null(APIGateway.UnityLoadMaterial("Prefabs/Prefab"));
		Material sky = new Material();
		Resources.assets["Sky"] = sky;
		Assert.Same(sky, APIGateway.UnityLoadMaterial("Sky"));
		Assert.Null(APIGateway.UnityLoadFont("Sky"));
		APIGateway.UnityDestroy(clone);
		// The destroyed clone converts to false.
		Assert.False(clone);
		APIGateway.UnitySetHardwareAA(4);
		Assert.Equal(4, APIGateway.UnityHardwareAA());
		QualitySettings.SetQualityLevel(3);
		Assert.Equal("Good", APIGateway.UnityGfxGetCurrentQuality());
		Application.levels = new[] { "A", "B", "C", "D" };
		APIGateway.UnityStartScene(2);
		// Going to the next scene from scene 2 of four must land on 3, named D.
		APIGateway.UnityStartNextScene();
		Assert.Equal(3, APIGateway.UnityLoadedScene());
		Assert.Equal("D", APIGateway.UnityLevelName());
		Camera camera = new GameObject("Camera").AddComponent<Camera>();
		APIGateway.UnityCamerasHDR(true);
		Assert.True(camera.hdr);
		bool quit = false;
		Application.quitting += () => quit = true;
		APIGateway.UnityExit();
		Assert.True(quit);
	}

	[Fact]
	public void MissingResourceThrowsAndNextSceneStopsAtTheLast() {
		// ThrowsAny accepts any exception type for a path that holds no asset.
		Assert.ThrowsAny<Exception>(() => APIGateway.UnityGetInstance("Prefabs/None"));
		Application.levels = new[] { "A", "B" };
		APIGateway.UnityStartScene(1);
		// Going to the next scene from the last of two must leave B loaded.
		APIGateway.UnityStartNextScene();
		Assert.Equal("B", APIGateway.UnityLevelName());
	}
}
