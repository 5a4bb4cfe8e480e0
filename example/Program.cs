// The host's part, done by Unity in the game: builds the scene with blank placeholders, runs
// frames at 60 a second of game time and sends the player's touches to MainController.
using System;
using System.Collections.Generic;
using System.Globalization;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Builds the scene the game expects, runs its frames and reads back what the player would see; the
/// tests drive the game through load, run and lever.
/// </summary>
public static class Scene
{
	/// <summary>
	/// The scene from the last load; a second load removes it first, so only one set of behaviours
	/// stays in the frame loop.
	/// </summary>
	private static GameObject root;

	//Строим сцену, как ее загружает Unity, и проводим первый кадр
	public static MainController load(int world, int cabin)
	{
		if (root != null)
		{
			UnityEngine.Object.Destroy(root);
		}
		root = new GameObject("scene");
		// Awake runs only at the first frame below, so any Awake or Start that reads the world and
		// cabin numbers sees the ones set here.
		GlobalObserver observer = child(root, "GlobalObserver").AddComponent<GlobalObserver>();
		observer.WorldNumber = world;
		observer.cabineNumber = cabin;
		SoundManager sounds = child(root, "SoundManager").AddComponent<SoundManager>();
		// Clips must be in the list before that first frame, because SoundManager makes one source
		// per clip in Awake and a name without a source throws on Play. Lengths are seconds of
		// game time, after which a clip that does not loop stops: the 600 s road and stop sounds
		// outlast any test, beeps and doors last 1 s, cheers and the bell 2 s.
		sounds.clips.Add(clip("bell", 2));
		for (int i = 1; i <= 4; i++)
		{
			// One set for each world, numbered 1 to 4; the tests expect road1 in world 1 and beep2
			// in world 2.
			sounds.clips.AddRange(new[] { clip("road" + i, 600), clip("stop" + i, 600), clip("beep" + i, 1), clip("doors" + i, 1), clip("cheer" + i, 2) });
		}
		GameObject ads = child(root, "ads");
		ads.AddComponent<MyAdsManager>();

		GameObject gameMenu = child(root, "gameMenu");
		for (int i = 1; i <= 3; i++)
		{
			GameObject cab = child(gameMenu, "cabin" + i);
			// All three cabins start hidden; the start test finds only the chosen one shown after
			// the first frame.
			cab.SetActive(false);
			child(cab, "speed_slider").AddComponent<Slider>();
			// Cabins 1 and 2 get a dial arrow, taho_arrow; cabin 3 gets a number readout,
			// mphValue, and state() uses that name to tell the two kinds apart.
			foreach (string name in new[] { "stop_button", "speed_arrow", "doors", "beep", "lamp_door", "lamp_stop", "lamp_station", i < 3 ? "taho_arrow" : "mphValue", "countkm", "countpasstrain" })
			{
				child(cab, name);
			}
			// Text goes only on the objects whose text is read or written; the others are read
			// only for their active flag or rotation.
			SFun.getChildGameObject(cab, "countkm").AddComponent<Text>();
			SFun.getChildGameObject(cab, "countpasstrain").AddComponent<Text>();
			SFun.getChildGameObject(cab, "countpasstrain").AddComponent<SmoothCounter>();
			if (i == 3)
			{
				SFun.getChildGameObject(cab, "mphValue").AddComponent<Text>();
			}
		}
		GameObject gameScreen = child(root, "gameScreen");
		child(gameScreen, "Planets").SetActive(false);
		GameObject tutorMenu = child(root, "tutorMenu");
		child(child(tutorMenu, "tutor_text"), "tutor_text_inner").AddComponent<Text>();
		for (int i = 1; i <= 9; i++)
		{
			child(tutorMenu, "tutor_arrow" + i).SetActive(false);
		}

		//камера с контроллером внутри подвижной установки
		GameObject camera = child(child(root, "rig"), "camera");
		camera.AddComponent<Skybox>();
		// The controller sits on the camera under rig, and the rig's z is read as the train's
		// position by state() and the tests.
		MainController main = camera.AddComponent<MainController>();
		main.adsObject = ads;
		main.gameMenu = gameMenu;
		main.gameScreen = gameScreen;
		main.tutorMenu = tutorMenu;
		main.allSkybox = new Material { name = "sky" };
		main.kosmosSkybox = new Material { name = "space sky" };
		main.currentPrefs = new Train.Prefs();
		// Speed bands end at 20, 50 and 80, with gains of 0.2, 0.1 and 0.05 per frame: from 0 the
		// train needs 100 frames to reach 20, 300 more to reach 50 and 600 more to reach 80, about
		// 17 s at 60 frames a second.
		main.allEngine.Add(new Train.Engine { slowSpeedLimit = 20, middleSpeedLimit = 50, highSpeedLimit = 80, slowSpeed = 0.2f, middleSpeed = 0.1f, highSpeed = 0.05f });
		// Coasting loses 0.3, 0.2 or 0.1 per frame in the same bands, and the emergency brake
		// loses 1 per frame, so it halts from 60 in 60 frames.
		main.allStop.Add(new Train.Stop { slowStop = 0.3f, middleStop = 0.2f, highStop = 0.1f });
		main.allBrake.Add(new Train.Brake { emergencyStop = 1 });

		//префабы с размерами, которые читает код
		GameObject terrain = new GameObject("terrain");
		// One terrain tile spans 20 rail lengths along z.
		terrain.AddComponent<Terrain>().terrainData = new TerrainData { size = new Vector3(1000, 50, 20 * main.startConst) };
		GameObject trafficLight = new GameObject("traffic_light");
		child(trafficLight, "pole").AddComponent<SpriteRenderer>().bounds.size = new Vector3(2, 12, 2);
		child(trafficLight, "red_light");
		child(trafficLight, "green_light").SetActive(false);
		// Order in roadList: 0 terrain, 1 rail, 2 and 3 stations, 4 to 7 platforms (the loop's
		// numbers match their places), 8 traffic light, 9 street light, 10 and 11 space stations;
		// the tests read place 0 as the terrain.
		main.roadList.AddRange(new[] { terrain, sprite("rail", 1, main.startConst), sprite("station1", 20, 100), sprite("station2", 20, 100) });
		for (int i = 4; i <= 7; i++)
		{
			main.roadList.Add(sprite("platform" + i, 4, 300));
		}
		main.roadList.AddRange(new[] { trafficLight, sprite("street_light", 15, 1), sprite("space_station1", 30, 100), sprite("space_station2", 30, 100) });
		List<GameObject>[] scenery = { main.objectsList1, main.objectsList2, main.objectsList3 };
		// Scenery prefabs for worlds 1 to 3, 9, 12 and 26 of them; there are only three lists, and
		// the tests find no scenery laid in world 4.
		int[] sceneryCount = { 9, 12, 26 };
		for (int w = 0; w < 3; w++)
		{
			for (int i = 0; i < sceneryCount[w]; i++)
			{
				scenery[w].Add(sprite("scenery" + (w + 1) + "_" + i, 10, 20));
			}
			main.terrainTexture.Add(new Texture { name = "ground" + (w + 1) });
		}
		main.startList.Add(child(root, "rails_start"));
		main.startList.Add(child(root, "terrain_start"));

		// This first frame runs every queued Awake, then Start on objects active in the hierarchy,
		// then Update, so load returns a scene that has already started.
		PlayerLoop.Frame(1 / 60f);
		return main;
	}

	//S секунд игрового времени, 60 кадров в секунду
	public static void run(float seconds)
	{
		// Seconds are rounded to whole frames: run(1.4f) gives 84 frames and run(10/60f) gives 10.
		for (int i = 0; i < Math.Round(seconds * 60); i++)
		{
			PlayerLoop.Frame(1 / 60f);
		}
	}

	//Игрок двигает регулятор скорости: касание, новое значение, отпускание
	public static void lever(MainController main, float value)
	{
		// The same order as a finger on the lever: press, drag to the value, release. The value
		// goes on the first Slider under the chosen cabin.
		main.touchSlider();
		SFun.getChildGameObject(main.gameMenu, "cabin" + main.cabin).GetComponentInChildren<Slider>().value = value;
		main.moveSlider();
		main.detachSlider();
	}

	//Что видит игрок
	public static string state(MainController main)
	{
		GameObject cab = SFun.getChildGameObject(main.gameMenu, "cabin" + main.cabin);
		GameObject readout = SFun.getChildGameObject(cab, "mphValue");
		// Cabin 3 reports its readout text; the others report the speed arrow's z angle, 0 to 360,
		// with one decimal in the invariant culture.
		string speed = readout != null ? "speed " + readout.GetComponent<Text>().text : "arrow " + SFun.getChildGameObject(cab, "speed_arrow").transform.rotation.eulerAngles.z.ToString("0.0", CultureInfo.InvariantCulture);
		string lamps = string.Empty;
		foreach (string lamp in new[] { "lamp_stop", "lamp_station", "lamp_door" })
		{
			lamps += SFun.getChildGameObject(cab, lamp).activeSelf ? " " + lamp : string.Empty;
		}
		string tutor = main.tutorMenu.activeSelf ? " | tutorial: " + SFun.getChildGameObject(main.tutorMenu, "tutor_text_inner").GetComponent<Text>().text : string.Empty;
		string sounds = string.Empty;
		// Every clip whose source still counts as playing is listed, by the names given in load.
		foreach (AudioClip clip in SoundManager.instance.clips)
		{
			sounds += SoundManager.instance.IsPlaying(clip.name) ? " " + clip.name : string.Empty;
		}
		return "z " + SFun.getParentGameObject(main.gameObject, 0).transform.position.z.ToString("0.0", CultureInfo.InvariantCulture)
			+ " | " + speed + " | " + SFun.getChildGameObject(cab, "countkm").GetComponent<Text>().text
			+ " | passengers " + SFun.getChildGameObject(cab, "countpasstrain").GetComponent<Text>().text
			+ " | train " + MainController.trainState + ", doors " + MainController.doorState
			+ " | lamps:" + lamps + tutor + " | sounds:" + sounds;
	}

	private static GameObject child(GameObject parent, string name)
	{
		GameObject go = new GameObject(name);
		go.transform.parent = parent.transform;
		return go;
	}

	private static GameObject sprite(string name, float height, float length)
	{
		GameObject go = new GameObject(name);
		go.AddComponent<SpriteRenderer>().bounds.size = new Vector3(10, height, length);
		return go;
	}

	private static AudioClip clip(string name, float length)
	{
		return new AudioClip { name = name, length = length };
	}
}

public static class Program
{
	public static void Main(string[] args)
	{
		int world = 0, cabin = 0;
		// Both numbers must parse and lie in range, world 1 to 4 and cabin 1 to 3; otherwise only
		// the usage line is printed.
		if (args.Length < 2 || !int.TryParse(args[0], out world) || !int.TryParse(args[1], out cabin) || world < 1 || world > 4 || cabin < 1 || cabin > 3)
		{
			Console.WriteLine("usage: dotnet run --project example -- WORLD(1 road, 2 village, 3 city, 4 space) CABIN(1-3)");
			return;
		}
		MainController main = Scene.load(world, cabin);
		Console.WriteLine(Scene.state(main));
		string line;
		while ((line = Console.ReadLine()) != null)
		{
			// Runs of spaces are dropped, so "lever  60" is two words. A number counts only as the
			// second of exactly two words, written with a dot as in 0.5.
			string[] words = line.Split(' ', StringSplitOptions.RemoveEmptyEntries);
			float value = 0;
			bool number = words.Length == 2 && float.TryParse(words[1], NumberStyles.Float, CultureInfo.InvariantCulture, out value);
			switch (words.Length > 0 ? words[0] : string.Empty)
			{
				// A lever or run touch without such a number falls to the default case.
				case "lever" when number:
					Scene.lever(main, value);
					break;
				case "brake":
					main.emergencyStopDown();
					break;
				case "release":
					main.emergencyStopUp();
					break;
				case "open":
					main.openDoors();
					break;
				case "close":
					main.closeDoors();
					break;
				case "beep":
					main.beepButton();
					break;
				case "run" when number:
					Scene.run(value);
					break;
				default:
					Console.WriteLine("unknown touch, skipped: " + line + " (lever N, brake, release, open, close, beep, run S)");
					// continue skips the state line, so only handled touches print one.
					continue;
			}
			Console.WriteLine("> " + line + " | " + Scene.state(main));
		}
	}
}
