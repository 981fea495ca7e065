// The host's part, which the engine plays in the game: builds the scene, runs its frames and
// feeds the input of one command a line from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.EventSystems;

/// <summary>
/// Keeps every object it creates, in creation order. Each message is sent through that list in the
/// same order: Terrain, Figure, Camera, UI, Overlay, Menu, Hint.
/// </summary>
public class Play {
	public readonly GameObject figure, overlay, menu, hint;
	readonly GameObject terrain;
	readonly PositionControl rider;
	readonly UIControls ui;
	readonly List<GameObject> objects = new List<GameObject>();

	public Play(float[,] heights) {
		// The level names must be set before LoadLevel(0), because LoadLevel ignores an index
		// outside this array. Index 3, LevelMenu, is the scene that the quit command ends on.
		Application.levels = new[] { "Ride", "Level2", "Level3", "LevelMenu" };
		Application.LoadLevel(0);
		terrain = add("Terrain");
		Terrain t = terrain.AddComponent<Terrain>();
		// Heights are fractions of the 800 y size, so a sample of 0.5 stands 400 units high.
		t.terrainData = new TerrainData { heights = heights, size = new Vector3(100, 800, 100) };
		Terrain.activeTerrain = t;
		figure = add("Figure");
		rider = figure.AddComponent<PositionControl>();
		rider.sboxes = new[] { new Material { name = "Skybox0" }, new Material { name = "Skybox1" } };
		// The camera is a child of the figure, so it moves with the figure.
		GameObject camera = add("Camera", figure);
		camera.AddComponent<Camera>();
		camera.AddComponent<Controller>();
		camera.AddComponent<UnityControl>();
		GameObject uiObject = add("UI");
		overlay = add("Overlay", uiObject);
		ui = uiObject.AddComponent<UIControls>();
		menu = add("Menu");
		menu.AddComponent<WEMenuControl>();
		// The menu is deactivated only after WEMenuControl is added. That way its Awake has
		// already run and stored the object, and from now on send passes the menu by.
		menu.SetActive(false);
		hint = add("Hint");
		hint.AddComponent<StartHelp>();
		APIGateway.CardboardInit();
		// Start reaches only the objects that are active now, so the closed menu never gets it.
		send("Start");
	}

	GameObject add(string name, GameObject parent = null) {
		GameObject go = new GameObject(name);
		go.transform.SetParent(parent?.transform);
		objects.Add(go);
		return go;
	}

	void send(string message) {
		foreach (GameObject go in objects) {
			// An object is skipped when it or any of its parents is inactive.
			if (go.activeInHierarchy) go.SendMessage(message);
		}
	}

	/// <summary>
	/// One frame advances fixedTime by 0.02 s, so 50 frames make one second. Each phase then
	/// reaches every active object before the next phase starts.
	/// </summary>
	public void Frame() {
		Time.fixedTime += 0.02f;
		send("FixedUpdate");
		send("Update");
		send("LateUpdate");
	}

	/// <summary>Runs one command and its frames; returns its status line.</summary>
	public string Run(string line) {
		// Blank lines must not reach this point: with no words, w[0] would throw.
		string[] w = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
		// Anything other than "on" as the second word, including no second word at all, means off.
		bool on = w.Length > 1 && w[1] == "on";
		// Every known command runs one frame after it acts, except frames N, which runs N frames;
		// 0 or a negative N runs none.
		int frames = 1;
		switch (w[0]) {
			case "frames": frames = int.Parse(w[1]); break;
			case "ride": rider.enable(); break;
			case "fly": rider.enableFlymode(); break;
			case "stop": rider.disable(); break;
			case "sky": rider.setSkybox(int.Parse(w[1])); break;
			case "quit": rider.quitLevel(); break;
			case "drag": ui.OnDrag(new PointerEventData { delta = new Vector2(number(w[1]), number(w[2])) }); break;
			case "L": ui.L(); break;
			case "R": ui.R(); break;
			// Underscores stand for spaces, so "axis Mouse_X 1" sets "Mouse X". The value stays
			// until it is set again.
			case "axis": Input.axes[w[1].Replace('_', ' ')] = number(w[2]); break;
			case "alt": if (on) Input.keys.Add(KeyCode.LeftAlt); else Input.keys.Remove(KeyCode.LeftAlt); break;
			case "vr": APIGateway.CardboardVREnabled(on); break;
			case "menu": menu.SetActive(on); break;
			case "hint": if (on) StartHelp.enable(); else StartHelp.disable(); break;
			case "terrain": terrain.transform.position = new Vector3(0, 0, number(w[1])); break;
			// An unknown command runs no frame.
			default: return "unknown command: " + w[0];
		}
		for (int i = 0; i < frames; i++) Frame();
		Vector3 p = figure.transform.position;
		// The invariant culture gives a dot as the decimal mark. A null skybox prints as nothing,
		// which leaves two spaces between "sky" and "scene".
		return string.Format(CultureInfo.InvariantCulture,
			"{0}: figure ({1:F2}, {2:F2}, {3:F2}) yaw {4:F1} pitch {5:F1} overlay {6} menu {7} hint {8} sky {9} scene {10}",
			line, p.x, p.y, p.z, Controller.getAzimuth(), Controller.getElevation(), overlay.activeSelf ? "on" : "off",
			menu.activeSelf ? "open" : "closed", hint.activeSelf ? "on" : "off", RenderSettings.skybox?.name,
			Application.loadedLevelName);
	}

	/// <summary>
	/// The invariant culture makes "0.5" parse the same under any system locale.
	/// </summary>
	static float number(string s) {
		return float.Parse(s, CultureInfo.InvariantCulture);
	}

	/// <summary>One row a line, heights 0..1 separated by spaces.</summary>
	public static float[,] LoadHeightmap(string path) {
		// Blank lines are dropped. The first row sets the width: shorter rows leave zeros, a
		// longer row throws, and an empty file throws at rows[0].
		float[][] rows = File.ReadLines(path).Where(l => l.Trim() != "")
			.Select(l => l.Split(' ', StringSplitOptions.RemoveEmptyEntries).Select(number).ToArray()).ToArray();
		float[,] heights = new float[rows.Length, rows[0].Length];
		for (int r = 0; r < rows.Length; r++)
			for (int c = 0; c < rows[r].Length; c++) heights[r, c] = rows[r][c];
		return heights;
	}

	public static void Main(string[] args) {
		// With no file given, the terrain is a flat 129 by 129 map of zeros.
		Play play = new Play(args.Length > 0 ? LoadHeightmap(args[0]) : new float[129, 129]);
		string line;
		while ((line = Console.ReadLine()) != null) {
			// Lines are trimmed before Run, so the status line echoes the command without
			// surrounding spaces.
			if (line.Trim() == "") continue;
			// As the engine does with a script's exception, it is logged and the game goes on.
			try { Console.WriteLine(play.Run(line.Trim())); }
			catch (Exception e) { Console.WriteLine(e.GetType().Name + ": " + e.Message); }
		}
	}
}
