// One test for each part of the game, then the rules they rest on. The scene is the example's,
// driven through MainController's own handlers and the stand-in engine's frames.
using System;
using System.Collections.Generic;
using System.IO;
using UnityEngine;
using UnityEngine.UI;
using Xunit;

//MainController, GlobalObserver and PlayerPrefs are static: one test at a time
[assembly: CollectionBehavior(DisableTestParallelization = true)]

/// <summary>
/// Each test begins with start(), which clears saved prefs and the static counters, because a
/// previous test's values would otherwise carry over.
/// </summary>
public class GameTests
{
	//A new player's run in a new scene
	private static MainController start(int world, int cabin, int savedKm = 0)
	{
		PlayerPrefs.DeleteAll();
		// The saved km total is set after the clear, so the odometer starts from a known number;
		// PlayerPrefs writes it to the file beside the program.
		PlayerPrefs.SetInt("countkm", savedKm);
		MainController.countpasstrain = 0;
		MainController.doorState = Enums.DoorState.Closed;
		return Scene.load(world, cabin);
	}

	private static GameObject cab(MainController main, string name)
	{
		return SFun.getChildGameObject(SFun.getChildGameObject(main.gameMenu, "cabin" + main.cabin), name);
	}

	private static string text(MainController main, string name)
	{
		return cab(main, name).GetComponent<Text>().text;
	}

	//Speed as the speed arrow shows it: 101 degrees at 0, one degree per 0.6
	private static float speed(MainController main)
	{
		float angle = cab(main, "speed_arrow").transform.rotation.eulerAngles.z;
		// Undoes the 0 to 360 wrap of eulerAngles: 65 gives (101 - 65) * 0.6 = 21.6, and 341 is
		// read as -19, giving 120 * 0.6 = 72.
		return (101 - (angle > 180 ? angle - 360 : angle)) * 0.6f;
	}

	private static float z(MainController main)
	{
		return SFun.getParentGameObject(main.gameObject, 0).transform.position.z;
	}

	private static void driveTo(MainController main, float target)
	{
		// Capped at 100000 frames, so a train that stops short fails the assertion instead of
		// looping forever.
		for (int i = 0; i < 100000 && z(main) < target; i++)
		{
			PlayerLoop.Frame(1 / 60f);
		}
		Assert.True(z(main) >= target);
	}

	private static float stepSpeed(MainController main)
	{
		float before = speed(main);
		PlayerLoop.Frame(1 / 60f);
		return speed(main) - before;
	}

	//Objects laid on the track whose name starts so
	private static List<GameObject> placed(MainController main, string prefix, bool activeOnly = true)
	{
		// Only direct children of gameScreen are searched; with activeOnly false, hidden copies
		// waiting in a pool are counted too.
		List<GameObject> found = new List<GameObject>();
		for (int i = 0; i < main.gameScreen.transform.childCount; i++)
		{
			GameObject go = main.gameScreen.transform.GetChild(i).gameObject;
			if (go.name.StartsWith(prefix) && (go.activeSelf || !activeOnly))
			{
				found.Add(go);
			}
		}
		return found;
	}

	private static float furthest(MainController main, string prefix)
	{
		float last = 0;
		placed(main, prefix).ForEach(go => last = Math.Max(last, go.transform.position.z));
		return last;
	}

	private static bool playing(string sound)
	{
		return SoundManager.instance.IsPlaying(sound);
	}

	[Fact]
	public void Start_AsksForAdShowsChosenCabinWorldTrackAndFirstHint()
	{
		// Output is captured during load because the ad manager reports the request through
		// Debug.Log, which writes to the console.
		TextWriter console = Console.Out;
		StringWriter log = new StringWriter();
		Console.SetOut(log);
		MainController main = start(1, 2);
		Console.SetOut(console);

		Assert.Contains("ad was asked for", log.ToString());
		Assert.True(SFun.getChildGameObject(main.gameMenu, "cabin2").activeSelf);
		Assert.False(SFun.getChildGameObject(main.gameMenu, "cabin1").activeSelf);
		Assert.False(cab(main, "lamp_door").activeSelf || cab(main, "lamp_stop").activeSelf);
		Assert.Equal(0, cab(main, "speed_slider").GetComponent<Slider>().value);
		Assert.Equal("0 km", text(main, "countkm"));
		Assert.Equal("0", text(main, "countpasstrain"));
		Assert.Same(main.terrainTexture[0], main.roadList[0].GetComponent<Terrain>().terrainData.terrainLayers[0].diffuseTexture);
		Assert.Same(main.allSkybox, main.GetComponent<Skybox>().material);
		Assert.False(SFun.getChildGameObject(main.gameScreen, "Planets").activeSelf);
		Assert.True(playing("bell"));
		// 50 rails and one station are already laid when load returns.
		Assert.Equal(50, placed(main, "rail").Count);
		Assert.Single(placed(main, "station"));
		Assert.Equal(LanguageController.GetString("tutor1"), SFun.getChildGameObject(main.tutorMenu, "tutor_text_inner").GetComponent<Text>().text);
		Assert.True(SFun.getChildGameObject(main.tutorMenu, "tutor_arrow4").activeSelf);
	}

	[Fact]
	public void Lever_SpeedsUpToItsValueSlowsAndCoastsToHalt()
	{
		MainController main = start(1, 1);
		Scene.lever(main, 60);
		Scene.run(15);
		// Ten seconds reach 60: 100 frames to 20, 300 to 50 and 200 more at 0.05. The other 5 s
		// hold the speed there.
		Assert.InRange(speed(main), 59.5f, 60.5f);
		// The tacho needle sits at 135 - speed / 0.8 degrees, so 60 degrees at speed 60.
		Assert.Equal(135 - speed(main) / 0.8f, cab(main, "taho_arrow").transform.rotation.eulerAngles.z, 2);
		Assert.True(z(main) > 0);
		Assert.True(playing("road1"));

		Scene.lever(main, 30);
		Scene.run(1);
		// 60 frames at 0.1 bring 60 down to about 54, inside the range.
		Assert.InRange(speed(main), 30.5f, 59);
		Assert.True(playing("stop1") && !playing("road1"));

		Scene.lever(main, 0);
		// From about 54 the halt takes about 4.3 s: 40 frames at 0.1, 150 at 0.2 and 67 at 0.3.
		Scene.run(20);
		Assert.Equal(0, speed(main));
		Assert.Equal(Enums.TrainState.None, MainController.trainState);
		Assert.False(playing("stop1") || playing("road1"));
	}

	[Fact]
	public void EmergencyBrake_SlowsByBrakeRateToHaltThenLeverDrivesAgain()
	{
		MainController main = start(1, 1);
		Scene.lever(main, 60);
		Scene.run(15);
		main.emergencyStopDown();
		float before = speed(main);
		Scene.run(10 / 60f);
		// Ten frames at 1 per frame take 10 off, checked to one decimal; the 2 s that follow cover
		// the remaining 50 or so.
		Assert.Equal(before - 10 * main.allBrake[0].emergencyStop, speed(main), 1);
		Assert.True(playing("stop1"));
		Scene.run(2);
		Assert.Equal(0, speed(main));

		main.emergencyStopUp();
		Scene.run(1);
		Assert.True(speed(main) > 0);
	}

	[Fact]
	public void Odometer_AddsWholeKmToSavedTotalForTheNextRun()
	{
		// Cabin 3 shows the bare number while cabin 1 adds " km". Reaching z 1000 adds one km to
		// the saved 5, checked after one more frame.
		MainController main = start(1, 3, 5);
		Assert.Equal("5", text(main, "countkm"));
		Scene.lever(main, 100);
		driveTo(main, 1000);
		PlayerLoop.Frame(1 / 60f);
		Assert.Equal("6", text(main, "countkm"));
		Assert.Equal(6, PlayerPrefs.GetInt("countkm"));

		// Loading without start() keeps the saved prefs, so the new run begins at 6.
		main = Scene.load(1, 1);
		Assert.Equal("6 km", text(main, "countkm"));
	}

	[Fact]
	public void StationLamps_StopLampFrom800BeforeStationLampFrom50To15Past()
	{
		MainController main = start(1, 1);
		// The first station is at 50, and its lamp stays on until 65, which is 15 past it.
		Assert.True(cab(main, "lamp_station").activeSelf);
		Scene.lever(main, 100);
		driveTo(main, 64);
		Assert.True(cab(main, "lamp_station").activeSelf);
		driveTo(main, 66);
		Assert.False(cab(main, "lamp_station").activeSelf);

		//next station at 2550
		driveTo(main, 1748);
		Assert.False(cab(main, "lamp_stop").activeSelf);
		// The stop lamp comes on 800 before the station, at 1750, and gives way to the station
		// lamp at 2500, 50 before.
		driveTo(main, 1750);
		Assert.True(cab(main, "lamp_stop").activeSelf);
		driveTo(main, 2498);
		Assert.False(cab(main, "lamp_station").activeSelf);
		driveTo(main, 2500);
		Assert.True(cab(main, "lamp_station").activeSelf);
		Assert.False(cab(main, "lamp_stop").activeSelf);
	}

	[Fact]
	public void Doors_BoardPassengersThenCloseLetTrainGoWithGreenLight()
	{
		MainController main = start(1, 1);
		main.openDoors();
		Assert.Equal(Enums.TrainState.Station, MainController.trainState);
		Assert.True(cab(main, "lamp_door").activeSelf);
		Assert.True(playing("doors1"));
		// Passengers board between 1.4 and 1.6 s after the doors open, with a cheer, and the total
		// is 300 to 999.
		Scene.run(1.4f);
		Assert.Equal(0, MainController.countpasstrain);
		Scene.run(0.2f);
		Assert.True(playing("cheer1"));
		Assert.Equal(Enums.DoorState.Opened, MainController.doorState);
		int total = MainController.countpasstrain;
		Assert.InRange(total, 300, 999);
		// SmoothCounter closes the gap in one second, so at 0.5 s it shows part of the total and
		// at 1.1 s all of it.
		Scene.run(0.5f);
		Assert.InRange(int.Parse(text(main, "countpasstrain")), 1, total - 1);
		Scene.run(0.6f);
		Assert.Equal(total.ToString(), text(main, "countpasstrain"));

		// The lever is set while the doors are open. The train stays at the station until 1.4 to
		// 1.6 s after closing, then moves with a green light.
		Scene.lever(main, 20);
		main.closeDoors();
		Assert.False(cab(main, "lamp_door").activeSelf);
		Scene.run(1.4f);
		Assert.Equal(Enums.TrainState.Station, MainController.trainState);
		Scene.run(0.2f);
		Assert.Equal(Enums.TrainState.Move, MainController.trainState);
		Assert.True(speed(main) > 0);
		GameObject light = placed(main, "traffic_light")[0];
		Assert.True(SFun.getChildGameObject(light, "green_light").activeSelf);
		Assert.False(SFun.getChildGameObject(light, "red_light").activeSelf);

		// Doors do nothing while the train moves.
		main.openDoors();
		Assert.Equal(Enums.DoorState.Closed, MainController.doorState);
		Assert.False(cab(main, "lamp_door").activeSelf);
	}

	[Fact]
	public void Horn_BeepsAndIsNotRestartedWhilePlaying()
	{
		MainController main = start(2, 1);
		main.beepButton();
		Assert.True(playing("beep2"));
		// The beep lasts 1 s. The press at 0.5 s does not restart it, so it has stopped by 1.1 s;
		// a restart would keep it going until 1.5 s.
		Scene.run(0.5f);
		main.beepButton();
		Scene.run(0.6f);
		Assert.False(playing("beep2"));
	}

	[Fact]
	public void Tutorial_OpenCloseLeverThenHiddenAndRemembered()
	{
		MainController main = start(1, 3);
		Func<string, bool> shown = name => SFun.getChildGameObject(main.tutorMenu, name).activeSelf;
		Func<string> hint = () => SFun.getChildGameObject(main.tutorMenu, "tutor_text_inner").GetComponent<Text>().text;
		// Each cabin has its own three arrows: cabin 2 starts with arrow 4 in the start test, and
		// cabin 3 starts with arrow 7.
		Assert.True(shown("tutor_arrow7"));
		main.openDoors();
		Assert.Equal(LanguageController.GetString("tutor2"), hint());
		Assert.True(shown("tutor_arrow8") && !shown("tutor_arrow7"));
		Scene.run(1.5f);
		main.closeDoors();
		Assert.Equal(LanguageController.GetString("tutor3"), hint());
		Assert.True(shown("tutor_arrow9") && !shown("tutor_arrow8"));
		Scene.lever(main, 10);
		Assert.False(main.tutorMenu.activeSelf || shown("tutor_arrow9"));

		// The finished tutorial stays hidden on a new load made without start().
		main = Scene.load(1, 3);
		Assert.False(main.tutorMenu.activeSelf);
	}

	[Fact]
	public void Track_KeepsBeingLaidAheadFasterAtHigherSpeed()
	{
		MainController main = start(1, 1);
		Func<float> laid = () =>
		{
			float before = furthest(main, "rail");
			Scene.run(3);
			// Rails added during 3 s, measured in rail lengths.
			return (furthest(main, "rail") - before) / main.startConst;
		};
		Assert.Equal(3, placed(main, "terrain").Count);
		Scene.lever(main, 10);
		Scene.run(5);
		float slow = laid();
		Scene.lever(main, 100);
		Scene.run(20);
		float fast = laid();
		Assert.True(slow > 0 && fast > slow);

		//a terrain tile (1000 long) on every 20th rail (50 long), a station every 50 blocks
		Assert.Equal(((int)(furthest(main, "rail") / main.startConst - 1) / 20 + 1) * 1000, furthest(main, "terrain"));
		Assert.Contains(placed(main, "station"), station => station.transform.position.z == 2550);

		//the same pace after a station stop
		driveTo(main, 2510);
		main.openDoors();
		Scene.run(1.5f);
		main.closeDoors();
		Scene.run(21.5f);
		Assert.InRange(laid(), fast - 1, fast + 1);
	}

	[Fact]
	public void SpeedBands_EngineAndStopBandsAndTopSpeedCap()
	{
		MainController main = start(1, 3);
		Train.Engine engine = main.allEngine[0];
		Train.Stop stop = main.allStop[0];
		// 200 is above the cap. Speed stops at 80, which cabin 3's readout shows as 100.
		Scene.lever(main, 200);
		Assert.Equal(engine.slowSpeed, stepSpeed(main), 3);
		while (speed(main) < engine.slowSpeedLimit + 1)
		{
			PlayerLoop.Frame(1 / 60f);
		}
		Assert.Equal(engine.middleSpeed, stepSpeed(main), 3);
		while (speed(main) < engine.middleSpeedLimit + 1)
		{
			PlayerLoop.Frame(1 / 60f);
		}
		Assert.Equal(engine.highSpeed, stepSpeed(main), 3);
		Scene.run(20);
		Assert.Equal(engine.highSpeedLimit, speed(main), 3);
		Assert.Equal("100", text(main, "mphValue"));

		Scene.lever(main, 0);
		PlayerLoop.Frame(1 / 60f);
		// Per frame, the loss matches the band: 0.1 near the top, 0.2 once below 49 and 0.3 once
		// below 19.
		Assert.Equal(-stop.highStop, stepSpeed(main), 3);
		while (speed(main) > engine.middleSpeedLimit - 1)
		{
			PlayerLoop.Frame(1 / 60f);
		}
		Assert.Equal(-stop.middleStop, stepSpeed(main), 3);
		while (speed(main) > engine.slowSpeedLimit - 1)
		{
			PlayerLoop.Frame(1 / 60f);
		}
		Assert.Equal(-stop.slowStop, stepSpeed(main), 3);
	}

	[Fact]
	public void DoorWindow_DoorsWorkOnlyFrom50BeforeTo15PastStation()
	{
		MainController main = start(1, 1);
		Scene.lever(main, 100);
		driveTo(main, 66);
		// At 66, one past the first window, the doors stay shut; at 2498, 52 before the next
		// station, they stay shut too; at 2500 they open.
		main.openDoors();
		Assert.Equal(Enums.DoorState.Closed, MainController.doorState);
		Assert.Equal(Enums.TrainState.Move, MainController.trainState);
		driveTo(main, 2498);
		main.openDoors();
		Assert.Equal(Enums.TrainState.Move, MainController.trainState);
		driveTo(main, 2500);
		main.openDoors();
		Assert.Equal(Enums.TrainState.Station, MainController.trainState);
		Assert.True(cab(main, "lamp_door").activeSelf);
	}

	[Fact]
	public void Boarding_FirstStationOnlyBoardsLaterAlsoLeaveNeverBelowZero()
	{
		MainController main = null;
		// Repeated four times because the boarding count is random.
		for (int i = 0; i < 4; i++)
		{
			main = start(1, 1);
			main.openDoors();
			Scene.run(1.5f);
			Assert.InRange(MainController.countpasstrain, 300, 999);
		}
		main.closeDoors();
		Scene.run(1.5f);
		Scene.lever(main, 100);

		//later stations, each from an empty train: some leave, the total stays at 0 or above
		bool left = false;
		// Counts are reset to 0 before each stop, and the test takes any result under 300 as
		// passengers having left.
		for (int station = 1; station <= 5; station++)
		{
			driveTo(main, 2500 * station + 10);
			MainController.countpasstrain = 0;
			main.openDoors();
			Scene.run(1.5f);
			Assert.InRange(MainController.countpasstrain, 0, 699);
			left |= MainController.countpasstrain < 300;
			main.closeDoors();
			Scene.run(1.5f);
		}
		Assert.True(left);
	}

	[Fact]
	public void Worlds_SkyTerrainStreetLightsAndSceneryListsByWorld()
	{
		List<GameObject>[] lists = null;
		for (int world = 1; world <= 3; world++)
		{
			MainController main = start(world, 1);
			lists = new[] { main.objectsList1, main.objectsList2, main.objectsList3 };
			Assert.Same(main.terrainTexture[world - 1], main.roadList[0].GetComponent<Terrain>().terrainData.terrainLayers[0].diffuseTexture);
			Assert.NotEmpty(placed(main, "scenery"));
			Assert.All(placed(main, "scenery"), go => Assert.Contains(lists[world - 1], prefab => prefab.name == go.name));
			Assert.True(placed(main, "scenery").Exists(go => go.name != placed(main, "scenery")[0].name));
			// Street lights are laid only in world 3, 100 of them.
			Assert.Equal(world == 3 ? 100 : 0, placed(main, "street_light").Count);
		}

		MainController space = start(4, 1);
		Assert.Same(space.kosmosSkybox, space.GetComponent<Skybox>().material);
		Assert.True(SFun.getChildGameObject(space.gameScreen, "Planets").activeSelf);
		Assert.False(playing("bell"));
		Assert.Empty(placed(space, "scenery"));
		Assert.Empty(placed(space, "terrain"));
		Assert.False(space.startList[1].activeSelf);
		Assert.Single(placed(space, "space_station"));
	}

	[Fact]
	public void Pool_PassedObjectsHiddenAndReusedStationsAndLightsDestroyed()
	{
		MainController main = start(3, 1);
		Scene.lever(main, 100);
		driveTo(main, 1500);
		Scene.run(1);
		float camera = z(main);
		//hidden once passed, by the next block laid (at most 0.2 s and 16 units later)
		foreach (string prefix in new[] { "rail", "street_light", "platform", "scenery" })
		{
			// An object is either active and not yet passed by destroyConst, or within 20 of that
			// point, where the next block may not have hidden it yet.
			Assert.All(placed(main, prefix, false), go => Assert.True(go.activeSelf == go.transform.position.z + main.destroyConst > camera || Math.Abs(go.transform.position.z + main.destroyConst - camera) < 20));
		}
		//more rails laid than rail objects made
		Assert.True(placed(main, "rail", false).Count < furthest(main, "rail") / main.startConst);
		// Stations and traffic lights behind the camera are destroyed, and Destroy unparents them,
		// so they drop out of placed() even with inactive objects included.
		Assert.DoesNotContain(placed(main, "station", false), go => go.transform.position.z < camera);
		Assert.DoesNotContain(placed(main, "traffic_light", false), go => go.transform.position.z < camera);
	}
}
