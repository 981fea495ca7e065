/*
 * Drives Play through Run commands, with a fresh Play in each test, and checks the status lines,
 * the figure's position and the camera angles. Scene clears the shared Input tables before
 * building a Play. Flying chains ride, a drag, fly and a run of frames. Output swaps Console.Out
 * to capture what the code prints. Angles wrap into 0..360, so a turn of -20 reads as 340.
 */
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

public class SceneTests {
	/// <summary>Rises by row and by column: 800 x sample is 0.8 x (row + column).</summary>
	static float[,] Rising() {
		// For example, row 5, column 3 holds 8/1000, which at size 800 is 6.4, that is 0.8 × 8.
		float[,] h = new float[129, 129];
		for (int r = 0; r < 129; r++)
			for (int c = 0; c < 129; c++) h[r, c] = (r + c) / 1000f;
		return h;
	}

	static Play Scene(float[,] heights = null) {
		// Input is static, so axes and keys left by an earlier test would still act on the new
		// scene.
		Input.axes.Clear();
		Input.keys.Clear();
		return new Play(heights ?? new float[129, 129]);
	}

	/// <summary>Rides, turns the head with the drag, flies for that many frames.</summary>
	static Play Flying(string drag, int frames) {
		Play play = Scene();
		play.Run("ride");
		play.Run(drag);
		play.Run("fly");
		play.Run("frames " + frames);
		return play;
	}

	static float Height(Play play) {
		return play.figure.transform.position.y;
	}

	static string Output(Action run) {
		TextWriter was = Console.Out;
		StringWriter output = new StringWriter();
		Console.SetOut(output);
		try { run(); } finally { Console.SetOut(was); }
		return output.ToString();
	}

	[Fact]
	public void StartRunsACommandALineFromStandardInput() {
		string map = Path.GetTempFileName();
		File.WriteAllLines(map, Enumerable.Repeat(string.Join(" ", Enumerable.Repeat("0.5", 129)), 129));
		// Both values are reset first, so the asserts see what Main's own scene sets.
		Cardboard.SDK.StereoScreenScale = 1;
		RenderSettings.skybox = null;
		Console.SetIn(new StringReader("ride\n\nframes 20\njump\n"));
		string[] lines = Output(() => Play.Main(new[] { map })).Split('\n', StringSplitOptions.RemoveEmptyEntries);
		Assert.Equal(0.75f, Cardboard.SDK.StereoScreenScale);
		// Blank input lines print nothing, so the last two lines belong to "frames 20" and to
		// jump.
		Assert.Equal("frames 20: figure (0.00, 399.95, 0.00) yaw 0.0 pitch 0.0 overlay off menu closed hint on sky  scene Ride", lines[^2]);
		Assert.Equal("unknown command: jump", lines[^1]);
	}

	[Fact]
	public void FigureRidesOnTheGround() {
		Play play = Scene(Rising());
		play.Run("ride");
		play.Run("frames 10");
		Assert.InRange(Height(play), 102.35f, 102.45f);
		play.Run("terrain -50");
		play.Run("frames 10");
		Assert.InRange(Height(play), 153.95f, 154.05f);
		play.Run("terrain 0");
		float above = Height(play);
		play.Run("frames 2");
		Assert.InRange(Height(play), above - 0.0046f, above - 0.0044f);
		play.Run("stop");
		// Stop puts the figure back at the origin.
		Assert.Equal(Vector3.zero, play.figure.transform.position);
	}

	[Fact]
	public void GroundBetweenRowsIsInterpolated() {
		float[,] heights = new float[129, 129];
		heights[5, 128] = 0.125f;
		heights[6, 128] = 0.15f;
		Play play = Scene(heights);
		// This moves the terrain back 5.25 rows of 100/129 units each. The ground is then a
		// quarter of the way from row 5 (0.125 × 800 = 100) to row 6 (0.15 × 800 = 120), which
		// gives 105.
		play.Run("terrain " + (-5.25f * 100 / 129));
		play.Run("ride");
		play.Run("frames 10");
		Assert.InRange(Height(play), 104.95f, 105.05f);
	}

	[Fact]
	public void TerrainIsDroppedPastItsLastRowAndLookedUpAgain() {
		Play play = Scene();
		play.Run("ride");
		play.Run("terrain -101");
		// Once the old terrain lies wholly behind the figure, the new active terrain with Rising
		// heights must be found. That gives the same height as FigureRidesOnTheGround.
		Terrain next = new GameObject("Next").AddComponent<Terrain>();
		next.terrainData = new TerrainData { heights = Rising(), size = new Vector3(100, 800, 100) };
		Terrain.activeTerrain = next;
		play.Run("frames 10");
		Assert.InRange(Height(play), 102.35f, 102.45f);
		play = Scene();
		// Riding with no active terrain must log a message instead.
		Terrain.activeTerrain = null;
		Assert.Contains("No terr", Output(() => play.Run("ride")));
	}

	[Fact]
	public void FigureFliesWhereTheHeadLooks() {
		// This is the same drag as in the overlay test, giving yaw 8 and pitch 320. Heading up and
		// toward +x, the figure climbs and moves along x.
		Play play = Flying("drag 10 -50", 50);
		Assert.True(Height(play) > 5 && play.figure.transform.position.x > 5);
	}

	[Fact]
	public void FlightKeepsToItsLaneAndUnderTheCap() {
		Play play = Flying("drag 10 -50", 1000);
		Assert.InRange(play.figure.transform.position.x, 10, 45);
		Assert.InRange(Height(play), 165, 170.2f);
		// A drag to the left must fly toward negative x.
		play = Flying("drag -10 0", 20);
		Assert.True(play.figure.transform.position.x < -1);
	}

	[Fact]
	public void SkyboxIsChosenAndQuitLoadsTheLevelMenu() {
		Play play = Scene();
		Assert.EndsWith("sky Skybox0 scene Ride", play.Run("sky 0"));
		Assert.EndsWith("sky Skybox1 scene Ride", play.Run("sky 1"));
		// Quitting loads index 3, the fourth name that Play set.
		Assert.EndsWith("scene LevelMenu", play.Run("quit"));
		Assert.Equal(3, Application.loadedLevel);
	}

	[Fact]
	public void AxesAndQueuedTurnsTurnTheCamera() {
		Play play = Scene();
		// Each unit on these axes turns 4 degrees in one frame. Mouse Y at 5 gives -20, which
		// reads 340; Horizontal at 2 adds 8, turning yaw 4 into 12.
		Assert.Contains("yaw 4.0 pitch 0.0", play.Run("axis Mouse_X 1"));
		play.Run("axis Mouse_X 0");
		Assert.Contains("yaw 4.0 pitch 340.0", play.Run("axis Mouse_Y 5"));
		play.Run("axis Mouse_Y 0");
		Assert.Contains("yaw 12.0 pitch 340.0", play.Run("axis Horizontal 2"));
	}

	[Fact]
	public void AltHoldsTurnsAndPitchAndRollAreClamped() {
		Play play = Scene();
		play.Run("frames 1");
		play.Run("alt on");
		// While Alt is held the drag does not turn the camera. The frame run by alt off applies
		// it: 10 units give 8 degrees.
		Assert.Contains("yaw 0.0", play.Run("drag 10 0"));
		Assert.Contains("yaw 8.0", play.Run("alt off"));
		// A drag of 200 units up stops pitch at 300 instead of turning further.
		Assert.Contains("pitch 300.0", play.Run("drag 0 -200"));
		play.Run("axis Mouse_Z 2");
		// Roll on Mouse Z is capped at 45 degrees.
		Assert.Equal(45f, Controller.getCameraTransform().localEulerAngles.z);
	}

	[Fact]
	public void OverlayShowsOutsideVrAndTurnsTheView() {
		Play play = Scene();
		Assert.Contains("overlay on", play.Run("vr off"));
		Assert.Contains("overlay off", play.Run("vr on"));
		// One button step of 5, times the sensitivity of 4, turns yaw from 0 to -20, which reads
		// 340. R then brings it back to 0.
		Assert.Contains("yaw 340.0", play.Run("L"));
		Assert.Contains("yaw 0.0", play.Run("R"));
		Assert.Contains("yaw 8.0 pitch 320.0", play.Run("drag 10 -50"));
	}

	[Fact]
	public void HintSitsAboveTheCameraUntilTheMenuOpens() {
		Play play = Scene();
		Assert.Same(Controller.getCameraTransform(), play.hint.transform.parent);
		Assert.Equal(0.2f, play.hint.transform.localPosition.y);
		Assert.Contains("hint off", play.Run("menu on"));
		// While the menu is open, hint on cannot bring the hint back.
		Assert.Contains("hint off", play.Run("hint on"));
		play.Run("menu off");
		Assert.Contains("hint on", play.Run("hint on"));
		Assert.Contains("hint off", play.Run("hint off"));
	}
}
