/*
 * The tests drive Host.Run through Play with the same command lines the console takes, then read
 * engine state directly through Find, Tagged and component fields. xUnit runs the constructor
 * before each test, and it clears PlayerPrefs, seeds Random with 1 and releases leftover input,
 * because Host, Engine, Input and PlayerPrefs are static and outlive a test. Within a test each
 * Play continues from the state the previous one left. Every command except frames adds one frame
 * of 0.02 s, and the frame counts below include these.
 */
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using UnityEngine;
using Xunit;

// Each test plays the scenes that the start builds, with the start's own commands.
public class GameTests {
	public GameTests () {
		PlayerPrefs.DeleteAll ();
		UnityEngine.Random.InitState (1);
		// Input would otherwise keep the last test's held mouse, tilt and arrow keys.
		Play ("release", "tilt 0", "lift LeftArrow", "lift RightArrow");
	}

	static void Play (params string[] lines) => Host.Run (new StringReader (string.Join ("\n", lines)));
	static GameObject Car => GameObject.Find ("Player");
	static MyCarMovement Movement => Car.GetComponent<MyCarMovement> ();
	static PathGeneration Path => GameObject.Find ("GeneralScripts").GetComponent<PathGeneration> ();
	static float Volume (string name) => GameObject.Find (name).GetComponent<AudioSource> ().volume;

	[Fact]
	public void DriveRampsToThreeHundredHoldAddsBonusAndCarSteers () {
		Play ("load Game", "frames 400");
		Assert.Equal (300, Movement.CarSpeed);
		// hold runs one frame and frames 9 runs nine more: ten held frames bring race to 1, added
		// on top of the 300 cap.
		Play ("hold", "frames 9");
		Assert.Equal (1, Movement.race, 3);
		Assert.Equal (301, Movement.CarSpeed, 3);
		Assert.True (Movement.nos.activeSelf);
		Assert.Equal ("nos", Car.GetComponent<AudioSource> ().clip.name);
		// Cleared so that the next assert shows the boost sound is not played again on a further
		// held frame.
		Car.GetComponent<AudioSource> ().clip = null;
		Play ("frames 1");
		Assert.Null (Car.GetComponent<AudioSource> ().clip);
		Play ("release");
		Assert.Equal (0, Movement.race);
		Assert.False (Movement.nos.activeSelf);
		Play ("tilt 0.5", "frames 5");
		var x = Car.transform.position.x;
		Assert.True (x > 0);
		Play ("tilt 0", "press LeftArrow", "frames 5");
		Assert.True (Car.transform.position.x < x);
	}

	[Fact]
	public void BonusIsCappedAtHundredAndCarIsHeldWithinMinXMaxX () {
		Play ("load Game", "hold", "tilt 1", "frames 1100");
		Assert.Equal (100, Movement.race);
		// One frame's travel at the current speed, which is the overshoot past maxX that the
		// assert allows.
		var step = Movement.CarSpeed * 0.02f;
		Assert.InRange (Car.transform.position.x, Movement.maxX, Movement.maxX + step);
		Play ("release");
		Assert.Equal (0, Movement.race);
		Play ("tilt -1", "press LeftArrow", "frames 100");
		Assert.InRange (Car.transform.position.x, Movement.minX - step - 25 * 0.02f, Movement.minX);
	}

	[Fact]
	public void CrashStopsAndHidesCarSavesScoreAndShowsGameOverAfterHalfSecond () {
		// Touching the start tile lays more road, and the two coin touches make coinsCount 2.
		Play ("load Game", "touch Path", "touch Coin", "touch Coin", "frames 62");
		Path.GetComponent<GUIScript> ().blastScore = 7;
		var traffic = Host.Tagged ("Enemy").Length;
		// The saved distance is z rounded, divided by 5 and truncated: z 612.4 gives 612 / 5 =
		// 122. The score adds 5 per coin and blastScore, so 122 + 10 + 7 = 139.
		var distance = (int)(MathF.Round (Movement.currentPosition.z) / 5);
		Play ("hit Enemy");
		Assert.True (Movement.colStop);
		Assert.Equal (0, Movement.CarSpeed);
		Assert.False (Car.GetComponent<MeshRenderer> ().enabled);
		Assert.Equal (traffic - 1, Host.Tagged ("Enemy").Length);
		Assert.Equal (distance, PlayerPrefs.GetFloat ("Distance"));
		Assert.Equal (2, PlayerPrefs.GetFloat ("Coins"));
		Assert.Equal (distance + 2 * 5 + 7, PlayerPrefs.GetFloat ("Score"));
		// hit ran one frame, so at 24 frames (0.48 s) the game-over panel is still hidden, and by
		// 26 frames (0.52 s) it shows.
		Play ("frames 23");
		Assert.NotNull (GameObject.Find ("GamePlayPanel"));
		Assert.Null (GameObject.Find ("GameOverPanel"));
		Play ("frames 2");
		Assert.Null (GameObject.Find ("GamePlayPanel"));
		Assert.NotNull (GameObject.Find ("GameOverPanel"));
	}

	[Fact]
	public void SideWallShakesCameraDropsRampToFiftyAndPlaysClampSound () {
		Play ("load Game", "frames 100");
		var rest = GameObject.Find ("Camera").transform.position;
		Play ("hit RightSideWall", "frames 10");
		Assert.NotEqual (rest, GameObject.Find ("Camera").transform.position);
		// hit plus frames 10 makes 11 frames, each adding 0.7 after the wall dropped the speed to
		// 50.
		Assert.Equal (50 + 11 * 0.7f, Movement.CarSpeed, 3);
		Assert.False (Movement.colStop);
		Assert.Equal ("clamp", Car.GetComponent<AudioSource> ().clip.name);
		// After 18 frames (0.36 s) the shake is over and the camera is back where Awake recorded
		// it.
		Play ("frames 7");
		Assert.Equal (rest, GameObject.Find ("Camera").transform.position);
		Play ("hit LeftSideWall");
		// The second wall sets the speed to 50 again, and the hit's own frame adds 0.7.
		Assert.Equal (50.7f, Movement.CarSpeed, 3);
	}

	[Fact]
	public void CoinIsCountedAndRemovedAndNosBoostDrivesAtFiveHundredThroughEnemies () {
		Play ("load Game", "touch Path");
		var coins = Host.Tagged ("Coin").Length;
		Play ("touch Coin");
		Assert.Equal (1, Car.GetComponent<CoinCollection> ().coinsCount);
		Assert.Equal (coins - 1, Host.Tagged ("Coin").Length);
		// Keep extending the road until a NOS pickup exists, at most 200 times.
		for (int i = 0; i < 200 && Host.Tagged ("NOS").Length == 0; i++)
			Play ("touch Path");
		var traffic = Host.Tagged ("Enemy").Length;
		Play ("touch NOS", "hit Enemy");
		Assert.Equal (500, Movement.CarSpeed);
		Assert.False (Movement.colStop);
		Assert.Equal (traffic, Host.Tagged ("Enemy").Length);
		// The boost began at the touch; the touch's frame, the hit's frame and 250 more make 5.04
		// s, past boostTime.
		Play ("frames 250");
		Assert.False (Car.GetComponent<CoinCollection> ().boost);
		Assert.True (Movement.CarSpeed < 500);
	}

	[Fact]
	public void EachTileComesTwoHundredNinetyNinePointEightAheadWithItsCoinsAndPlayersPicksTheCar () {
		// For each tile template: the x of its coins and how many coins it lays.
		var layout = new Dictionary<string, (float x, int count)> { ["StraightTile"] = (-36, 4), ["Tile_1"] = (15, 4), ["Tile_2"] = (0, 3),
			["Tile_3"] = (-15, 10), ["Tile_4"] = (34, 4), ["Tile_5"] = (-20, 4), ["Tile_6"] = (20, 5) };
		Play ("pref Players 2", "load Game");
		Assert.True (Path.car3.activeSelf && !Path.car1.activeSelf && !Path.car2.activeSelf);
		Assert.Same (Path.car3, Car);
		for (int i = 1; i <= 30; i++) {
			var pickups = Host.Tagged ("NOS").Length;
			Play ("touch Path");
			var tile = Path.currentStraightTile;
			// Each touch lays the next tile 299.8 further on, so the 30th sits at z 8994.
			Assert.Equal (299.8 * i, tile.transform.position.z, 0.01);
			var coins = Host.Tagged ("Coin").Where (c => c.transform.position.z >= tile.transform.position.z).ToArray ();
			var (x, count) = layout[tile.name.Replace ("(Clone)", "")];
			Assert.Equal (count, coins.Length);
			Assert.All (coins, c => Assert.Equal (x, c.transform.position.x));
			Assert.All (Host.Tagged ("NOS").Skip (pickups), p => Assert.True (p.transform.position.z >= tile.transform.position.z + 500));
		}
	}

	[Fact]
	public void TrafficMovesAtItsOwnSpeedUntilTheCrash () {
		Play ("load Game");
		var ahead = Engine.objects.Select (o => o.GetComponent<ObjectsMovement> ()).Where (m => m != null).ToArray ();
		var oncoming = Engine.objects.Select (o => o.GetComponent<OppositeMovement> ()).Where (m => m != null).ToArray ();
		var z = Host.Tagged ("Enemy").Select (o => o.transform.position.z).ToArray ();
		Play ("frames 50");
		Assert.All (ahead, m => Assert.InRange (m.speed, 1, 8));
		var speeds = ahead.Select (m => m.speed).Concat (oncoming.Select (m => m.speed)).ToArray ();
		// z was read after load's frame, and 50 frames are exactly 1 s, so each enemy has moved by
		// its speed. Tagged keeps creation order, three ahead then two oncoming, which matches the
		// order of speeds.
		Assert.All (Host.Tagged ("Enemy").Select ((o, i) => o.transform.position.z - z[i] - speeds[i]), d => Assert.InRange (d, -0.01f, 0.01f));
		Play ("hit Enemy");
		z = Host.Tagged ("Enemy").Select (o => o.transform.position.z).ToArray ();
		Play ("frames 20");
		Assert.Equal (z, Host.Tagged ("Enemy").Select (o => o.transform.position.z));
	}

	[Fact]
	public void OptionsRowsStartOnAndEachClickFlipsOneRowThatTheGameObeys () {
		Play ("load Options");
		Assert.Equal (new[] { "on", "on" }, GUI.drawn.Skip (2).Select (d => d.texture.name));
		// y 220 is the audio row and 260 the sound row. An unset pref reads 0 and shows on; a
		// click stores 2 for off, and the next click stores 1 for on.
		Play ("click 600 220");
		Assert.Equal ((2, 0), (PlayerPrefs.GetInt ("Audio"), PlayerPrefs.GetInt ("Sound")));
		Play ("click 600 260");
		Assert.Equal ((2, 2), (PlayerPrefs.GetInt ("Audio"), PlayerPrefs.GetInt ("Sound")));
		Play ("click 600 220");
		Assert.Equal ((1, 2), (PlayerPrefs.GetInt ("Audio"), PlayerPrefs.GetInt ("Sound")));
		// Escape requests MainMenu, which Frame loads after the step.
		Play ("press Escape", "lift Escape");
		Assert.Equal ("MainMenu", Host.scene);
		Play ("load Game");
		Assert.False (Car.GetComponent<AudioSource> ().enabled);
	}

	[Fact]
	public void MusicSliderSetsMusicVolumeFullWhileNothingIsSavedAndKeptOnReload () {
		Play ("load MainMenu");
		Assert.Equal (1, Volume ("bgMusicPlayer"));
		Play ("slider music 0.4");
		Assert.Equal (0.4f, Volume ("bgMusicPlayer"));
		Assert.Equal (0.4f, PlayerPrefs.GetFloat ("MusicCurrentVolume"));
		Play ("load MainMenu");
		Assert.Equal (0.4f, Volume ("bgMusicPlayer"));
	}

	[Fact]
	public void SoundSliderSetsItsSourceAndEffectsFollowFullWhileNothingIsSaved () {
		Play ("load MainMenu");
		Assert.Equal (1, Volume ("Effects"));
		Play ("slider sound 0.6");
		Assert.Equal (0.6f, Volume ("SoundSlider"));
		Assert.Equal (0.6f, PlayerPrefs.GetFloat ("SoundCurrentVolume"));
		Assert.Equal (0.6f, Volume ("Effects"));
	}

	[Fact]
	public void QuitDialogNoShowsOneInterstitialPerLoadRateOpensStoreYesEnds () {
		var console = Console.Out;
		var output = new StringWriter ();
		Console.SetOut (output);
		try {
			Play ("load MainMenu", "button Quit");
			Assert.NotNull (GameObject.Find ("QuitPannel"));
			// Yes ends the run, so load Game is never read and the scene stays MainMenu.
			Play ("button No", "button Quit", "button No", "button Rate", "button Yes", "load Game");
		} finally {
			Console.SetOut (console);
		}
		Assert.Null (GameObject.Find ("QuitPannel"));
		Assert.Equal (2, output.ToString ().Split ('\n').Count (l => l == "interstitial shown"));
		Assert.Contains ("open https://play.google.com/store/apps/details?id=", output.ToString ());
		Assert.Equal ("MainMenu", Host.scene);
	}
}
