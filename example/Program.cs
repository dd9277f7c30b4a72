// The start: does the host's part that Unity would. Engine scenes aren't shipped, so each scene is
// built here in code with the objects, names, tags and fields that the scripts use; it reads one
// command a line, runs frames of 0.02 s and prints what a player would see.
using System;
using System.IO;
using System.Linq;
using UnityEngine;
using UnityEngine.UI;

Host.Run (Console.In);

public static class Host {
	/// <summary>
	/// Name of the last scene Load built; Command and Show check it.
	/// </summary>
	public static string scene;

	public static void Run (TextReader input) {
		// Reset so that a Quit left over from an earlier Run does not end this one before its
		// first line.
		Application.quitting = false;
		string line;
		while (!Application.quitting && (line = input.ReadLine ()) != null) {
			var w = line.Split (' ', StringSplitOptions.RemoveEmptyEntries);
			try {
				if (w.Length == 0 || !Command (w)) {
					Console.WriteLine ("unknown command: " + line);
					continue;
				}
			} catch (Exception e) when (e is ArgumentException or FormatException or IndexOutOfRangeException) {
				Console.WriteLine ($"can't do '{line}': {e.Message}");
				continue;
			}
			// frames has already stepped the engine itself; every other command gets one frame
			// here, so after a load the new scene's Awake and Start have run before Show.
			if (w[0] != "frames")
				Frame ();
			if (!Application.quitting)
				Show ();
		}
	}

	// Sets what the command changes; every command but frames is then followed by one frame.
	static bool Command (string[] w) {
		// Looked up before the command runs, so for load it is the old scene's car; it is null
		// when no active object is named Player.
		var car = GameObject.Find ("Player");
		switch (w[0]) {
		case "load": Load (w[1]); break;
		case "frames":
			for (int n = int.Parse (w[1]); n > 0 && !Application.quitting; n--)
				Frame ();
			break;
		case "hold": Input.SetMouse (true); break;
		case "release": Input.SetMouse (false); break;
		case "press": Input.SetKey (Enum.Parse<KeyCode> (w[1]), true); break;
		case "lift": Input.SetKey (Enum.Parse<KeyCode> (w[1]), false); break;
		case "tilt": Input.acceleration = new Vector3 (float.Parse (w[1]), 0, 0); break;
		// Only the next OnGUI sees it: Step clears it after the frame whether or not a button took
		// it.
		case "click": GUI.click = (float.Parse (w[1]), float.Parse (w[2])); break;
		case "pref": PlayerPrefs.SetInt (w[1], int.Parse (w[2])); break;
		case "hit" or "touch":
			// Picks the active object with that tag nearest the car; OrderBy is stable, so on a
			// tie the first one made wins.
			var target = car ? Tagged (w[1]).OrderBy (o => Vector3.Distance (o.transform.position, car.transform.position)).FirstOrDefault () : null;
			if (!target)
				throw new ArgumentException ("no car or no object tagged " + w[1]);
			// hit fakes a collision with one contact at the target's position and an upward
			// normal; touch fakes a trigger and gives the target a Collider if it has none.
			if (w[0] == "hit")
				car.SendMessage ("OnCollisionEnter", new Collision { gameObject = target,
					contacts = new[] { new ContactPoint { point = target.transform.position, normal = Vector3.up } } });
			else
				car.SendMessage ("OnTriggerEnter", target.GetComponent<Collider> () ?? target.AddComponent<Collider> ());
			break;
		// In another scene the when clause fails, the switch reaches default and the line is
		// reported as unknown.
		case "slider" when scene == "MainMenu":
			var slider = GameObject.Find (w[1] == "music" ? "MusicSlider" : w[1] == "sound" ? "SoundSlider" : throw new ArgumentException ("no slider " + w[1]));
			// Slider here is a bare field with no change event, so the script's handler is then
			// called by hand with the same value.
			slider.GetComponent<Slider> ().value = float.Parse (w[2]);
			if (w[1] == "music")
				slider.GetComponent<MusicSliderControl> ().MusicControl (float.Parse (w[2]));
			else
				slider.GetComponent<SoundControlSlider> ().SoundControl (float.Parse (w[2]));
			break;
		case "button" when scene == "MainMenu":
			var quit = GameObject.Find ("Menu").GetComponent<Quit> ();
			Action button = w[1] switch { "Quit" => () => quit.QuitPannel.SetActive (true), "Yes" => quit.Yesfunction,
				"No" => quit.N0function, "Rate" => quit.Ratefuction, _ => throw new ArgumentException ("no button " + w[1]) };
			button ();
			break;
		default: return false;
		}
		return true;
	}

	/// <summary>
	/// A level requested during the step is built after it, so the new scene starts on the next
	/// step; clearing levelToLoad first keeps the request from repeating.
	/// </summary>
	static void Frame () {
		Engine.Step (0.02f);
		if (Application.levelToLoad is string next) {
			Application.levelToLoad = null;
			Load (next);
		}
	}

	/// <summary>
	/// The builder is picked before Engine.Clear, so an unknown name throws while the current scene
	/// is still intact.
	/// </summary>
	static void Load (string name) {
		Action build = name switch { "MainMenu" => BuildMainMenu, "Options" => BuildOptions, "Game" => BuildGame,
			_ => throw new ArgumentException ("no scene " + name) };
		Engine.Clear ();
		scene = name;
		build ();
	}

	/// <summary>
	/// Objects sit at y 0; an inactive one is skipped by Find, Tagged and the frame loop.
	/// </summary>
	static GameObject Make (string name, string tag = "Untagged", float x = 0, float z = 0, bool active = true) {
		var o = new GameObject (name) { tag = tag };
		o.transform.position = new Vector3 (x, 0, z);
		o.SetActive (active);
		return o;
	}

	static void BuildMainMenu () {
		Make ("Menu").AddComponent<Quit> ().QuitPannel = Make ("QuitPannel", active: false);
		var music = Make ("bgMusicPlayer", "bgMusicPlayer");
		music.AddComponent<AudioSource> ();
		music.AddComponent<Musiccontrol> ();
		var musicSlider = Make ("MusicSlider");
		musicSlider.AddComponent<MusicSliderControl> ().MusicSlider = musicSlider.AddComponent<Slider> ();
		var soundSlider = Make ("SoundSlider");
		soundSlider.AddComponent<AudioSource> ();
		soundSlider.AddComponent<SoundControlSlider> ().SoundSlider = soundSlider.AddComponent<Slider> ();
		var effects = Make ("Effects");
		effects.AddComponent<AudioSource> ();
		effects.AddComponent<SoundControl> ();
	}

	static void BuildOptions () {
		var options = Make ("Options").AddComponent<Options> ();
		options.background = new Texture2D { name = "background" };
		options.optionBox = new Texture2D { name = "optionBox" };
		options.on = new Texture2D { name = "on" };
		options.off = new Texture2D { name = "off" };
	}

	/// <summary>
	/// Templates for tiles, coins and pickups start inactive, so they get no frames and Tagged
	/// ignores them; Instantiate makes their clones active.
	/// </summary>
	static void BuildGame () {
		var path = Make ("GeneralScripts").AddComponent<PathGeneration> ();
		path.gameObject.AddComponent<GUIScript> ();
		path.startStraightTile = Make ("StartTile", "Path");
		path.straightTile = Make ("StraightTile", "Path", active: false);
		var tiles = Enumerable.Range (1, 6).Select (i => Make ("Tile_" + i, "Path", active: false)).ToArray ();
		(path.Tile_1, path.Tile_2, path.Tile_3, path.Tile_4, path.Tile_5, path.Tile_6) = (tiles[0], tiles[1], tiles[2], tiles[3], tiles[4], tiles[5]);
		path.coins = Make ("Coin", "Coin", active: false);
		path.pickup1 = Make ("Pickup1", "NOS", active: false);
		path.pickup2 = Make ("Pickup2", "NOS", active: false);
		var blast = Make ("Blast", active: false);
		var gamePlayPanel = Make ("GamePlayPanel");
		var gameOverPanel = Make ("GameOverPanel", active: false);
		var cars = new GameObject[3];
		for (int i = 0; i < 3; i++) {
			// All three cars are named Player and start inactive; Find ("Player") returns
			// whichever one becomes active, which in the tests is car3 when the Players pref is 2.
			var car = cars[i] = Make ("Player", "MyCar", active: false);
			var movement = car.AddComponent<MyCarMovement> ();
			movement.nos = Make ("Nos", active: false);
			// Parented to the car, so the boost object counts as inactive whenever its car is.
			movement.nos.transform.parent = car.transform;
			(movement.blast1, movement.GamePlayPanel, movement.GameOverPanel) = (blast, gamePlayPanel, gameOverPanel);
			movement.nosSound = new AudioClip { name = "nos" };
			movement.collisionSound = new AudioClip { name = "collision" };
			movement.clampsound = new AudioClip { name = "clamp" };
			(movement.minX, movement.maxX) = (-40, 40);
			car.AddComponent<CoinCollection> ();
			car.AddComponent<AudioSource> ();
			car.AddComponent<MeshRenderer> ();
		}
		(path.car1, path.car2, path.car3) = (cars[0], cars[1], cars[2]);
		var camera = Make ("Camera", "MainCamera", 0, -30);
		camera.AddComponent<CameraShake> ();
		camera.AddComponent<cameratranslate> ();
		// Traffic ahead sits at x,z (10,150), (-10,300) and (-30,450); oncoming traffic at
		// (-10,600) and (10,1200).
		for (int i = 1; i <= 3; i++)
			Make ("Traffic", "Enemy", 30 - 20 * i, 150 * i).AddComponent<ObjectsMovement> ();
		for (int i = 1; i <= 2; i++) {
			var oncoming = Make ("Oncoming", "Enemy", 20 * i - 30, 600 * i).AddComponent<OppositeMovement> ();
			oncoming.speed = -40;
			(oncoming.car1, oncoming.car2, oncoming.car3) = (cars[0], cars[1], cars[2]);
		}
		Make ("LeftWall", "LeftSideWall", -45);
		Make ("RightWall", "RightSideWall", 45);
	}

	// The active objects with that tag, in the order they were made.
	public static GameObject[] Tagged (string tag) => Engine.objects.Where (o => o.activeInHierarchy && o.tag == tag).ToArray ();

	static void Show () {
		if (scene == "Game" && GameObject.Find ("Player") is { } car) {
			var movement = car.GetComponent<MyCarMovement> ();
			var coins = car.GetComponent<CoinCollection> ();
			var audio = car.GetComponent<AudioSource> ();
			Console.WriteLine ($"car x={car.transform.position.x:0.##} z={car.transform.position.z:0.##} CarSpeed={movement.CarSpeed:0.##} race={movement.race:0.#}"
				+ $" coinsCount={coins.coinsCount} boost={coins.boost} colStop={movement.colStop} shown={car.GetComponent<MeshRenderer> ().enabled}");
			Console.WriteLine ($"road: {Tagged ("Path").Length} tiles to z={GameObject.Find ("GeneralScripts").GetComponent<PathGeneration> ().currentStraightTile.transform.position.z:0.#},"
				+ $" {Tagged ("Coin").Length} coins, {Tagged ("NOS").Length} pickups; traffic left: {Tagged ("Enemy").Length}");
			// GameOverPanel is found only once something activates it, and that decides which
			// panel is named.
			Console.WriteLine ($"panel: {(GameObject.Find ("GameOverPanel") ? "GameOverPanel" : "GamePlayPanel")}; camera {GameObject.Find ("Camera").transform.position};"
				+ $" audio enabled={audio.enabled} clip={audio.clip?.name ?? "none"} playing={audio.isPlaying}");
			if (movement.colStop)
				Console.WriteLine ($"saved Score={PlayerPrefs.GetFloat ("Score")} Distance={PlayerPrefs.GetFloat ("Distance")} Coins={PlayerPrefs.GetFloat ("Coins")}");
		} else if (scene == "Options") {
			// These are only the last frame's draws: Step clears GUI.drawn before calling OnGUI.
			Console.WriteLine ("drew " + string.Join (", ", GUI.drawn.Select (d => $"{d.texture.name} at {d.rect.x:0},{d.rect.y:0}")));
			Console.WriteLine ($"saved Audio={PlayerPrefs.GetInt ("Audio")} Sound={PlayerPrefs.GetInt ("Sound")}");
		} else if (scene == "MainMenu") {
			Console.WriteLine ($"quit dialog {(GameObject.Find ("QuitPannel") ? "shown" : "hidden")}; volume music={Volume ("bgMusicPlayer")} sound slider={Volume ("SoundSlider")}"
				+ $" effects={Volume ("Effects")}; saved MusicCurrentVolume={PlayerPrefs.GetFloat ("MusicCurrentVolume")} SoundCurrentVolume={PlayerPrefs.GetFloat ("SoundCurrentVolume")}");
		}
	}

	static float Volume (string name) => GameObject.Find (name).GetComponent<AudioSource> ().volume;
}
