/*
 * Runs one train-driving session. Awake builds object pools for the chosen world. Start binds the
 * chosen cabin's controls and lays out fifty track and scenery steps ahead of the camera. Each
 * frame, Update moves the camera, brings the speed toward the speed slider and updates the station
 * lamps. While the train is in Move state, two self-rescheduling coroutines keep adding rails and
 * scenery ahead at a rate tied to speed, and every scenery pass also deactivates or destroys
 * objects left behind. Station stops go through openDoors and closeDoors, and distance and
 * tutorial progress are kept in PlayerPrefs.
 */
using System.Collections;
using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

public class MainController : MonoBehaviour
{
	public GameObject adsObject;
	/// <summary>
	/// Read from adsObject in Awake, which calls playAdsNoAdmobNoReward on it before any world
	/// object is pooled.
	/// </summary>
	private MyAdsManager myAdsManager;

	/// <summary>
	/// setCabin puts kosmosSkybox on the Skybox component in world 4 and allSkybox in every other
	/// world.
	/// </summary>
	public Material allSkybox;
	public Material kosmosSkybox;

	/// <summary>
	/// Public static; Awake sets it to the most recent MainController to wake.
	/// </summary>
	public static MainController instance;

	/// <summary>
	/// gameMenu holds the cabinN children that setCabin looks up. gameScreen is passed to every
	/// pool and becomes the parent of instantiated stations and traffic lights; its Planets child
	/// is toggled per world. tutorMenu holds the tutorial text and arrows.
	/// </summary>
	public GameObject gameMenu, gameScreen, tutorMenu;

	//Текст с указанием скорости
	private Text SpeedText;
	//Состояние поезда
	public static Enums.TrainState trainState;
	/// <summary>
	/// Static, and set to Closed only once. Doors go from Closed to None to Opened to None and back
	/// to Closed through openDoors, waitPassWait and closeDoors. While a door coroutine is pending,
	/// None blocks both door buttons.
	/// </summary>
	public static Enums.DoorState doorState = Enums.DoorState.Closed;
	//номер мира ( 1 - дорога, 2 - деревня, 3 - город, 4 - космос)
	public static int choose { get { return GlobalObserver.inst.WorldNumber; } }
	//класс с компонентами кабины
	private Train.Cabin currentTrain;
	//класс с настройками кабины
	public Train.Prefs currentPrefs;
	//класс с характеристиками поезда
	public List<Train.Engine> allEngine = new List<Train.Engine>();
	/// <summary>
	/// allEngine, allStop and allBrake are indexed on every moving frame by the currentEngine,
	/// currentStop and currentBrake values of currentPrefs, so each list needs an entry at that
	/// index.
	/// </summary>
	public List<Train.Stop> allStop = new List<Train.Stop>();
	public List<Train.Brake> allBrake = new List<Train.Brake>();

	//Константа для ускорения и торможения
	private float speedConst;
	//Текущая скорость поезда
	private float speedCamera;

	//Камера (движется также кабина и все объекты вокруг, которые к ней привязаны)
	private GameObject mainCam;

	//переменные для контроля пройденного расстояния
	private int countObjects;
	/// <summary>
	/// Kilometres saved under the countkm key when setCabin ran; trainMove adds whole kilometres of
	/// camera z travel on top of this.
	/// </summary>
	private int countKm;
	/// <summary>
	/// Static, so the passenger total carries over to any later MainController; setCabin shows it
	/// and waitPassWait changes it.
	/// </summary>
	public static int countpasstrain;

	//переменные кнопок
	private bool emergencyStop;
	/// <summary>
	/// Set by stopTrainStation when doors open at a station and cleared when that station is
	/// destroyed; while it is set, checkStation leaves the lamps alone.
	/// </summary>
	private bool stationStop;
	/// <summary>
	/// Set when doors close at a station and cleared when that station is destroyed; while it is
	/// set, checkStationDoors returns false, so the doors can't reopen at the same station.
	/// </summary>
	private bool stationDoors;

	/// <summary>
	/// Counter widget in the cabin; its number is pushed from countpasstrain in setCabin and after
	/// each boarding.
	/// </summary>
	private SmoothCounter countPassTrain;
	//количество пройденных километров
	private Text countAllKm;

	//корутины
	private IEnumerator waitPassWaitCour;

	//звуковые эффекты
	private AudioSource[] allMyAudioSources;


	[HideInInspector]
	public bool otherChoose;

	//Расстояние от камеры, когда происходит генерация новых объектов
	public float startConst = 50;
	//Расстояние за камерой, когда происходит удаление объектов
	public float destroyConst = 50;

	/// <summary>
	/// Scenery prefabs for worlds 1, 2 and 3. addBlock picks indices up to 8, 11 and 25
	/// respectively, so these lists need at least 9, 12 and 26 entries.
	/// </summary>
	public List<GameObject> objectsList1 = new List<GameObject>();
	public List<GameObject> objectsList2 = new List<GameObject>();
	public List<GameObject> objectsList3 = new List<GameObject>();
	/// <summary>
	/// Indexed by role: 0 terrain, 1 rail, 2 and 3 stations, 4 to 7 station blocks, 8 traffic
	/// light, 9 street light, and 10 and 11 world-4 stations. The list needs at least 12 entries.
	/// </summary>
	public List<GameObject> roadList = new List<GameObject>();
	/// <summary>
	/// startList[0] anchors the first rail and startList[1] the first terrain piece; startList[1]
	/// is hidden in world 4.
	/// </summary>
	public List<GameObject> startList = new List<GameObject>();
	public List<Texture> terrainTexture = new List<Texture>();

	/// <summary>
	/// Pooled scenery and station blocks placed by addBlock. destroyObjects deactivates them once
	/// they are behind the camera but keeps them in the list.
	/// </summary>
	private List<GameObject> allBlocks = new List<GameObject>();
	/// <summary>
	/// Each new street light, rail or terrain piece is placed one step past the last entry of its
	/// own list, so the last element is the anchor for the next piece.
	/// </summary>
	private List<GameObject> allLight = new List<GameObject>();
	private List<GameObject> allRails = new List<GameObject>();
	private List<GameObject> allGrass = new List<GameObject>();

	/// <summary>
	/// Stations and traffic lights are instantiated rather than pooled, and are destroyed and
	/// removed once passed. List order is z order, and checkStation and checkStationDoors look only
	/// at the first entry.
	/// </summary>
	private List<GameObject> stationArray = new List<GameObject>();
	private List<GameObject> trafficLightArray = new List<GameObject>();

	/// <summary>
	/// True while the spawn coroutines aren't running. trainMove starts both on the next Move frame
	/// and clears it; stopping to zero or at a station sets it again.
	/// </summary>
	private bool startRepeatAll = true;
	/// <summary>
	/// Stays true until doors first close, so the first boarding of a session adds passengers
	/// without taking any off.
	/// </summary>
	private bool startGame = true;
	/// <summary>
	/// Counts repeatRails calls; a terrain piece is added on every 20th call, starting with the
	/// first.
	/// </summary>
	private int countGrass;

	/// <summary>
	/// roadStack keeps roadList's indexing. objStack stays empty in world 4, which has no case
	/// below.
	/// </summary>
	private List<GOStack> objStack = new List<GOStack>();
	private List<GOStack> roadStack = new List<GOStack>();

	private void Awake()
	{
		instance = this;
		myAdsManager = adsObject.GetComponent<MyAdsManager>();
		myAdsManager.playAdsNoAdmobNoReward();

		//Генерируем базовый набор объектов с запасом
		switch (choose)
		{
			case 1:

				for (int i = 0; i < objectsList1.Count; i++)
				{
					// Each scenery prefab gets a pool of 20. objStack indices must line up with
					// the randomObject values picked in addBlock.
					objStack.Add(new GOStack(gameScreen, objectsList1[i], 20));
				}
				break;

			case 2:

				for (int i = 0; i < objectsList2.Count; i++)
				{
					objStack.Add(new GOStack(gameScreen, objectsList2[i], 20));
				}
				break;

			case 3:
				for (int i = 0; i < objectsList3.Count; i++)
				{
					objStack.Add(new GOStack(gameScreen, objectsList3[i], 20));
				}
				break;
		}


		// Indices 2, 3 and 8 get a null placeholder so roadStack indices still match roadList;
		// addBlock instantiates those prefabs directly.
		for (int i = 0; i < roadList.Count; i++)
		{
			if (i == 2 || i == 3 || i == 8)
			{
				roadStack.Add(null);
			}
			else
			{
				roadStack.Add(new GOStack(gameScreen, roadList[i], 20));
			}

		}

	}// Awake()

	// Use this for initialization
	void Start()
	{
		//Находим камеру, к которой будут привязаны кабины и все генерируемые объекты
		mainCam = SFun.getParentGameObject(gameObject, 0);

		//Устанавливаем состояние поезда 
		trainState = Enums.TrainState.None;

		//Устанавливаем кабинку поезда
		setCabin();
	}

	//номер кабины
	[HideInInspector]
	public int cabin
	{ get { return GlobalObserver.inst.cabineNumber; } }

	//Устанавливаем кабинку поезда
	public void setCabin()
	{
		// Builds a fresh Cabin from the gameMenu child named cabin plus the cabin number. It
		// resets the controls to zero speed, shows the saved distance and passengers, sets terrain
		// and sky for the world, then lays out the first stretch of track before the train moves.
		currentTrain = new Train.Cabin();
		currentTrain.cabin = SFun.getChildGameObject(gameMenu, "cabin" + cabin);
		currentTrain.speedSlider = SFun.getChildGameObject(currentTrain.cabin, "speed_slider").GetComponent<Slider>();
		currentTrain.emergencyStop = SFun.getChildGameObject(currentTrain.cabin, "stop_button");
		currentTrain.speedArrow = SFun.getChildGameObject(currentTrain.cabin, "speed_arrow");
		currentTrain.tahoArrow = SFun.getChildGameObject(currentTrain.cabin, "taho_arrow");
		currentTrain.doors = SFun.getChildGameObject(currentTrain.cabin, "doors");
		currentTrain.beep = SFun.getChildGameObject(currentTrain.cabin, "beep");
		// mphValue is optional: without it SpeedText stays null and rotateArrows skips the digital
		// readout.
		if (SFun.getChildGameObject(currentTrain.cabin, "mphValue") != null)
		{
			SpeedText = SFun.getChildGameObject(currentTrain.cabin, "mphValue").GetComponent<Text>();
		}
		currentTrain.lampDoor = SFun.getChildGameObject(currentTrain.cabin, "lamp_door");
		currentTrain.lampStop = SFun.getChildGameObject(currentTrain.cabin, "lamp_stop");
		currentTrain.lampStation = SFun.getChildGameObject(currentTrain.cabin, "lamp_station");
		currentTrain.lampDoor.SetActive(false);
		currentTrain.lampStop.SetActive(false);
		currentTrain.lampStation.SetActive(false);
		currentTrain.speedSlider.value = 0;
		// The rest angles 101 and 135 match what rotateArrows computes at speed 0.
		currentTrain.speedArrow.transform.rotation = Quaternion.Euler(0, 0, 101);
		if (currentTrain.tahoArrow != null)
		{
			currentTrain.tahoArrow.transform.rotation = Quaternion.Euler(0, 0, 135);
		}
		currentTrain.cabin.SetActive(true);

		//Получаем с каким числом мы закончили играть
		countKm = PlayerPrefs.GetInt("countkm");

		//Выводим эту цифру
		countAllKm = SFun.getChildGameObject(currentTrain.cabin, "countkm").GetComponent<Text>();
		// Cabin 3 shows the bare number; other cabins append the localized km unit, as trainMove
		// does.
		countAllKm.text = string.Empty + countKm + ((cabin != 3) ? LanguageController.GetString("km") : string.Empty);

		countPassTrain = SFun.getChildGameObject(currentTrain.cabin, "countpasstrain").GetComponent<SmoothCounter>();
		countPassTrain.number = countpasstrain;


		// Worlds 1 to 3 pass the terrain prefab's data and choose - 1 to SFun.LoadTerrain. World 4
		// gets no terrain; it uses the space skybox and Planets, and the bell below is skipped.
		if (choose <= 3)
		{
			SFun.LoadTerrain(roadList[0].GetComponent<Terrain>().terrainData, choose - 1);
		}
		if (choose == 4)
		{
			GetComponent<Skybox>().material = kosmosSkybox;
			SFun.getChildGameObject(gameScreen, "Planets").SetActive(true);
		}
		else
		{
			GetComponent<Skybox>().material = allSkybox;
			SFun.getChildGameObject(gameScreen, "Planets").SetActive(false);
			SoundManager.instance.Play("bell", false, true);
		}



		//Генерируем дорогу
		for (int i = 0; i < 50; i++)
		{
			// Fifty rounds lay 50 rail pieces, 3 terrain pieces (calls 0, 20 and 40) and addBlock
			// slots 0 to 49, including the first station at slot 0, all before any movement.
			repeatRails();
			addBlock();
		}

		checkTutor();
	}

	//Если обучение еще не пройдено, показываем первую подсказку
	private void checkTutor()
	{

		// The tutorial runs in three steps keyed tutor1, tutor2 and tutor3, where 0 means not
		// done. This method shows step one. openDoors marks step one and shows step two,
		// closeDoors marks step two and shows step three, and moveSlider marks step three and
		// hides the menu. Cabin 1 uses arrows 1 to 3, cabin 2 uses 4 to 6 and any other cabin uses
		// 7 to 9; step k lights the k-th arrow of that set.
		if (PlayerPrefs.GetInt("tutor1") == 0)
		{
			tutorMenu.SetActive(true);
			SFun.getChildGameObject(tutorMenu, "tutor_text_inner").GetComponent<Text>().text = LanguageController.GetString("tutor1");
			SFun.getChildGameObject(tutorMenu, "tutor_text").SetActive(true);
			if (cabin == 1)
			{
				SFun.getChildGameObject(tutorMenu, "tutor_arrow1").SetActive(true);
				SFun.getChildGameObject(tutorMenu, "tutor_arrow2").SetActive(false);
				SFun.getChildGameObject(tutorMenu, "tutor_arrow3").SetActive(false);
			}
			else
				if (cabin == 2)
				{
					SFun.getChildGameObject(tutorMenu, "tutor_arrow4").SetActive(true);
					SFun.getChildGameObject(tutorMenu, "tutor_arrow5").SetActive(false);
					SFun.getChildGameObject(tutorMenu, "tutor_arrow6").SetActive(false);
				}
				else
				{
					SFun.getChildGameObject(tutorMenu, "tutor_arrow7").SetActive(true);
					SFun.getChildGameObject(tutorMenu, "tutor_arrow8").SetActive(false);
					SFun.getChildGameObject(tutorMenu, "tutor_arrow9").SetActive(false);
				}
		}
		else
		{
			tutorMenu.SetActive(false);
		}

	}

	//Нажат экстренный тормоз
	public void emergencyStopDown()
	{
		emergencyStop = true;
	}

	//Отпущен экстренный тормоз
	public void emergencyStopUp()
	{
		emergencyStop = false;
	}

	//Взялись за регулятор
	public void touchSlider()
	{
		// At a station the slider can't start the train; only waitPassWait, after the doors close,
		// puts it back in Move.
		if (trainState != Enums.TrainState.Station)
			trainState = Enums.TrainState.Move;
	}

	//Отпустили регулятор
	public void detachSlider()
	{
		
	}

	//Повернули регулятор
	public void moveSlider()
	{
		// Finishes tutorial step three only after step two is done, then hides all arrows for this
		// cabin.
		if (PlayerPrefs.GetInt("tutor3") == 0 && PlayerPrefs.GetInt("tutor2") != 0)
		{
			PlayerPrefs.SetInt("tutor3", 1);
			tutorMenu.SetActive(false);
			SFun.getChildGameObject(tutorMenu, "tutor_text").SetActive(false);
			if (cabin == 1)
			{
				SFun.getChildGameObject(tutorMenu, "tutor_arrow1").SetActive(false);
				SFun.getChildGameObject(tutorMenu, "tutor_arrow2").SetActive(false);
				SFun.getChildGameObject(tutorMenu, "tutor_arrow3").SetActive(false);
			}
			else
				if (cabin == 2)
				{
					SFun.getChildGameObject(tutorMenu, "tutor_arrow4").SetActive(false);
					SFun.getChildGameObject(tutorMenu, "tutor_arrow5").SetActive(false);
					SFun.getChildGameObject(tutorMenu, "tutor_arrow6").SetActive(false);
				}
				else
				{
					SFun.getChildGameObject(tutorMenu, "tutor_arrow7").SetActive(false);
					SFun.getChildGameObject(tutorMenu, "tutor_arrow8").SetActive(false);
					SFun.getChildGameObject(tutorMenu, "tutor_arrow9").SetActive(false);
				}
		}

		touchSlider();
	}




	// Update is called once per frame
	void Update()
	{
		trainMove();
		checkStation();
	}

	//Сохраняем пройденное расстояние
	//контролируем скорость поезда
	//поворачиваем стрелки для отображения скорости
	private void trainMove()
	{
		// Does nothing while stopped at a station or before setCabin has run. Otherwise it saves
		// the odometer and moves the camera by last frame's speed. In Move state it then shifts
		// speedCamera one step toward the slider value. It always redraws the gauges, so in None
		// state only the odometer and gauges update.
		if (trainState != Enums.TrainState.Station && currentTrain != null)
		{
			// Integer division keeps whole kilometres only: z 2999.9 casts to 2999 and adds 2.
			// PlayerPrefs is written only when that total changes.
			int allKm = countKm + ((int)(mainCam.transform.position.z) / 1000);
			if (PlayerPrefs.GetInt("countkm") != allKm)
			{
				PlayerPrefs.SetInt("countkm", allKm);
			}
			countAllKm.text = string.Empty + allKm + ((cabin != 3) ? LanguageController.GetString("km") : string.Empty);
			if (trainState == Enums.TrainState.Move)
			{
				// Uses speedCamera as the previous frame left it; the speed change below takes
				// effect next frame.
				mainCam.transform.position += mainCam.transform.forward * speedCamera * Time.deltaTime;
			}

			if (trainState == Enums.TrainState.Move)
			{

				// Starts the two spawn chains once per departure; each stops rescheduling itself
				// when the state leaves Move.
				if (startRepeatAll)
				{
					startRepeatAll = false;
					StartCoroutine(repeatRailsWait(0.1f));
					StartCoroutine(addBlockWait(0.1f));
				}

				// Sets the acceleration step for the current speed band; that step is what the
				// speed-up branch below adds.
				startTrainSpeed();

				// Emergency braking overrides the slider: speed drops by the brake's emergencyStop
				// value each frame, floored at 0. The state stays Move, so releasing the button
				// returns control to the slider.
				if (emergencyStop)
				{
					speedConst = allBrake[currentPrefs.currentBrake].emergencyStop;
					speedCamera -= speedConst;

					if (speedCamera <= 0)
					{
						speedCamera = 0;
					}
					if (!SoundManager.instance.IsPlaying("stop" + choose))
					{
						SoundManager.instance.Play("stop" + choose, true, true);
					}
					if (SoundManager.instance.IsPlaying("road" + choose))
					{
						SoundManager.instance.Stop("road" + choose);
					}


				}
				else
				{

					// At or below the slider target, add one acceleration step and clamp to the
					// engine's highSpeedLimit. Example with step 0.5 and target 50: 49.8 becomes
					// 50.3, and the next frame takes the branch below.
					if (speedCamera <= currentTrain.speedSlider.value)
					{
						speedCamera += speedConst;
						if (speedCamera >= allEngine[currentPrefs.currentEngine].highSpeedLimit)
						{
							speedCamera = allEngine[currentPrefs.currentEngine].highSpeedLimit;
						}

						if (speedCamera > 1 && !SoundManager.instance.IsPlaying("road" + choose))
						{
							SoundManager.instance.Play("road" + choose, true, true);
						}
						if (SoundManager.instance.IsPlaying("stop" + choose))
						{
							SoundManager.instance.Stop("stop" + choose);
						}
						if (speedCamera < 0)
						{
							speedCamera = 0;
						}


					}
					else if (speedCamera > 0.3f)
					{

						// Above the target, slow down unless the rounded speed already equals it.
						// Example with target 50: 50.4 rounds to 50 and cruises, while 51.2 rounds
						// to 51 and loses one braking step set by stopTrainSpeed.
						if (Mathf.Round(speedCamera) != currentTrain.speedSlider.value)
						{
							stopTrainSpeed();
							speedCamera -= speedConst;

							if (speedCamera < 0)
							{
								speedCamera = 0;
							}
							if (SoundManager.instance.IsPlaying("road" + choose))
							{
								SoundManager.instance.Stop("road" + choose);
							}
							if (!SoundManager.instance.IsPlaying("stop" + choose))
							{
								SoundManager.instance.Play("stop" + choose, true, true);
							}
						}
						else
						{
							// With target 0, a speed of 0.4 rounds to 0 and matches, so it lands
							// here and snaps to 0.
							if (Mathf.Round(speedCamera) <= 0)
							{
								speedCamera = 0;
							}
							else
							{
								if (!SoundManager.instance.IsPlaying("road" + choose))
								{
									SoundManager.instance.Play("road" + choose, true, true);
								}
								if (SoundManager.instance.IsPlaying("stop" + choose))
								{
									SoundManager.instance.Stop("stop" + choose);
								}
							}
						}
					}
					else
					{
						// Reached when speed is above the target but at most 0.3. The run ends in
						// None state, and startRepeatAll is set so the next Move restarts
						// spawning.
						speedCamera = 0;
						trainState = Enums.TrainState.None;
						startRepeatAll = true;

						if (SoundManager.instance.IsPlaying("stop" + choose))
						{
							SoundManager.instance.Stop("stop" + choose);
						}
						if (SoundManager.instance.IsPlaying("road" + choose))
						{
							SoundManager.instance.Stop("road" + choose);
						}


					}
				}
			}
			// Runs in both Move and None states, so the needles keep following speedCamera.
			rotateArrows();
		}
	}

	//Проверка расстояния до станции
	//Если поезд подъезжает к станции, загорается лампа остановки
	//А если уже подъехал, то включается лампа дверей
	private void checkStation()
	{
		// Looks only at the first non-null station, the oldest one not yet destroyed. From 800
		// before its z up to its z the stop lamp is lit. From 50 before to 15 past it the station
		// lamp replaces the stop lamp, and beyond 15 past it the station lamp goes off. Example,
		// station at z 2550: camera at 1800 lights stop, 2510 lights station, 2570 turns it off.
		if (stationArray.Count > 0)
		{
			for (int i = 0; i < stationArray.Count; i++)
			{
				if (stationArray[i] != null)
				{
					// Once doors have opened here, the lamps stay as stopTrainStation left them
					// until this station is destroyed.
					if (!stationStop)
					{
						// For camera z from 50 before the station up to the station, this lights
						// the stop lamp, but the next check clears it again in the same call.
						if (stationArray[i].transform.position.z - 800 <= mainCam.transform.position.z)
						{
							if (stationArray[i].transform.position.z > mainCam.transform.position.z)
							{
								if (!currentTrain.lampStop.activeSelf)
								{
									currentTrain.lampStop.SetActive(true);
								}
							}
						}

						float distanceStop = 50;
						float distanceStopSmall = 15;
						float distance = 15;
						if (stationArray[i].transform.position.z - distanceStop <= mainCam.transform.position.z)
						{
							if (stationArray[i].transform.position.z + distanceStopSmall >= mainCam.transform.position.z)
							{
								if (currentTrain.lampStop.activeSelf)
								{
									currentTrain.lampStop.SetActive(false);
								}
								if (!currentTrain.lampStation.activeSelf)
								{
									currentTrain.lampStation.SetActive(true);
								}
							}
							else
							{
								if (mainCam.transform.position.z > stationArray[i].transform.position.z + distance)
								{
									if (currentTrain.lampStation.activeSelf)
									{
										currentTrain.lampStation.SetActive(false);
									}
								}
							}
						}

					}
					// Breaks after the first non-null entry whatever the outcome, so later
					// stations are not examined.
					break;
				}

			}
		}
	}

	//проверяем, есть ли рядом станция, при этом дверей еще не открывали
	public bool checkStationDoors()
	{
		// Returns true only if doors haven't yet closed at this station and the camera is in the
		// station-lamp window, from 50 before the first live station to 15 past it. It checks
		// position only, not speed.
		if (stationDoors)
		{
			return false;
		}
		if (stationArray.Count > 0)
		{
			for (int i = 0; i < stationArray.Count; i++)
			{
				if (stationArray[i] != null)
				{
					float distanceStop = 50;
					float distance = 15;
					if (stationArray[i].transform.position.z - distanceStop <= mainCam.transform.position.z)
					{
						if (stationArray[i].transform.position.z + distance >= mainCam.transform.position.z)
						{
							return true;
						}
						else
						{
							return false;
						}
					}
					return false;
				}
			}
		}
		return false;
	}

	//Ускорение поезда, в разных скоростных диапазонах разное ускорение
	private void startTrainSpeed()
	{
		// Speed bands come from the engine's limits: below slowSpeedLimit use slowSpeed, below
		// middleSpeedLimit use middleSpeed, below highSpeedLimit use highSpeed. At or above
		// highSpeedLimit, speedConst keeps its previous value. With limits 20, 60 and 100, speed
		// 45 takes middleSpeed.
		if (speedCamera < allEngine[currentPrefs.currentEngine].slowSpeedLimit)
			speedConst = allEngine[currentPrefs.currentEngine].slowSpeed;
		else if (speedCamera < allEngine[currentPrefs.currentEngine].middleSpeedLimit)
			speedConst = allEngine[currentPrefs.currentEngine].middleSpeed;
		else if (speedCamera < allEngine[currentPrefs.currentEngine].highSpeedLimit)
			speedConst = allEngine[currentPrefs.currentEngine].highSpeed;
	}

	//Замедление поезда, в разных скоростных диапазонах разное замедление
	private void stopTrainSpeed()
	{
		// Uses the same bands and the current engine's limits, but takes the steps from the
		// selected stop profile.
		if (speedCamera < allEngine[currentPrefs.currentEngine].slowSpeedLimit)
			speedConst = allStop[currentPrefs.currentStop].slowStop;
		else if (speedCamera < allEngine[currentPrefs.currentEngine].middleSpeedLimit)
			speedConst = allStop[currentPrefs.currentStop].middleStop;
		else if (speedCamera < allEngine[currentPrefs.currentEngine].highSpeedLimit)
			speedConst = allStop[currentPrefs.currentStop].highStop;
	}

	//Вращаем стрелки для указания скорости
	private void rotateArrows()
	{
		// Angles fall as speed rises. At speedCamera 60 the speed needle sits at 101 - 100 = 1
		// degree, the tachometer at 135 - 75 = 60, and the readout shows 60 / 0.8 = 75.
		currentTrain.speedArrow.transform.rotation = Quaternion.Euler(0, 0, 101 - speedCamera / 0.6f);
		if (currentTrain.tahoArrow != null)
		{
			currentTrain.tahoArrow.transform.rotation = Quaternion.Euler(0, 0, 135 - speedCamera / 0.8f);
		}
		if (SpeedText != null)
		{
			SpeedText.text = (speedCamera / 0.8f).ToString("0");//round
		}
	}

	//Останавливаем поезд
	private void stopTrainStation()
	{
		// Halts the train at once whatever its speed, and the Station state freezes trainMove.
		// stationStop keeps checkStation from relighting lamps, and startRepeatAll lets spawning
		// restart after departure.
		stationStop = true;
		startRepeatAll = true;
		speedCamera = 0;
		trainState = Enums.TrainState.Station;
		currentTrain.lampStop.SetActive(false);
		currentTrain.lampStation.SetActive(false);

		if (SoundManager.instance.IsPlaying("road" + choose))
		{
			SoundManager.instance.Stop("road" + choose);
		}
	}

	//Добавляем дорогу
	private void repeatRails()
	{
		// Lays one rail piece per call, spaced by the z size of the roadList[1] sprite and chained
		// off the previous piece or startList[0]. Worlds 1 to 3 also add a terrain piece on every
		// 20th call, and world 3 adds a pair of street lights on each call.
		float lenth = roadList[1].GetComponent<SpriteRenderer>().bounds.size.z;

		if (choose <= 3)
		{
			startList[1].SetActive(true);
			// Calls 0, 20, 40 and so on place terrain one terrain length past the previous piece,
			// so 20 rail pieces are laid per terrain piece.
			if (countGrass % 20 == 0)
			{
				float lenthTerrain = roadList[0].GetComponent<Terrain>().terrainData.size.z;
				Vector3 posGrass = new Vector3();
				if (allGrass.Count == 0)
				{
					posGrass = startList[1].transform.position;
				}
				else
				{
					posGrass = allGrass[allGrass.Count - 1].transform.position;
				}
				posGrass.z += lenthTerrain;
				GameObject go = roadStack[0].Get();
				go.transform.position = posGrass;
				go.SetActive(true);
				allGrass.Add(go);
			}
			countGrass++;
		}
		else
		{
			startList[1].SetActive(false);
		}


		Vector3 pos = new Vector3();
		if (allRails.Count == 0)
		{
			pos = startList[0].transform.position;
		}
		else
		{
			pos = allRails[allRails.Count - 1].transform.position;
		}
		pos.z += lenth;

		GameObject go1 = roadStack[1].Get();
		go1.transform.position = pos;
		go1.SetActive(true);
		allRails.Add(go1);

		if (choose == 3)
		{
			Vector3 posx = new Vector3();

			// The first pair starts at z = startConst, with y raised by half the sprite height.
			// Later pairs copy the last light's position and move startConst further, so lights
			// step by startConst while rails step by the rail length.
			if (allLight.Count == 0)
			{
				posx.y += roadList[9].GetComponent<SpriteRenderer>().bounds.size.y / 2;
			}
			else 
			if (allLight.Count > 0)
			{
				posx = allLight[allLight.Count - 1].transform.position;
				
			}

			// Both lights of a pair share z and y; one stands at x -18 and the other at 15.
			posx.x = -18f;
			posx.z += startConst;

			GameObject go4 = roadStack[9].Get();
			go4.transform.position = posx;
			go4.SetActive(true);
			allLight.Add(go4);

			posx.x = 15f;
			GameObject go5 = roadStack[9].Get();
			go5.transform.position = posx;
			go5.SetActive(true);
			allLight.Add(go5);
		}
	}

	//Добавляем объекты в мир
	private void addBlock()
	{
		// Slots are taken by countObjects modulo 50. Slot 0 lays a station with its traffic light
		// and four station blocks. Slots 2 to 47 place one random scenery object in worlds 1 to 3,
		// and slots 1, 48 and 49 stay empty around the station. Every call ends by advancing the
		// counter and clearing passed objects.
		if (countObjects % 50 == 0)
		{
			//добавляем железнодорожную станцию
			Vector3 pos = new Vector3();
			// Range with int arguments excludes the upper bound, so posRL is 0 or 1: the station
			// goes left at x -40 or right at 34.
			int posRL = UnityEngine.Random.Range(0, 2);
			if (posRL < 1)
			{
				pos.x = -40f;
			}
			else
			{
				pos.x = 34f;
			}
			int roadStation = UnityEngine.Random.Range(2, 4);
			// World 4 uses station prefab 10 on the right at x 42 or 11 on the left at x -40, in
			// place of 2 or 3.
			if (choose == 4)
			{
				roadStation = UnityEngine.Random.Range(10, 12);
				if (roadStation == 10)
				{
					pos.x = 42;
				}
				else
				{
					pos.x = -40;
				}
			}
			pos.y += roadList[roadStation].GetComponent<SpriteRenderer>().bounds.size.y / 2;
			// Station z = countObjects * startConst + startConst: with startConst 50, slot 50
			// gives 2550.
			pos.z += countObjects * startConst + startConst;
			GameObject go = Instantiate(roadList[roadStation], pos, roadList[roadStation].transform.rotation);
			go.transform.parent = gameScreen.transform;
			stationArray.Add(go);

			//добавляем светофор
			int roadSvetofor = 8;
			Vector3 pos1 = new Vector3();
			pos1.x = 17f;
			pos1.y += roadList[roadSvetofor].GetComponentInChildren<SpriteRenderer>().bounds.size.y / 2;
			// The light stands 10 before the next slot's line: for slot 50, 2500 + 100 - 10 =
			// 2590.
			pos1.z += countObjects * startConst + startConst * 2 - 10f;
			GameObject go1 = Instantiate(roadList[roadSvetofor], pos1, roadList[roadSvetofor].transform.rotation);
			go1.transform.parent = gameScreen.transform;
			trafficLightArray.Add(go1);

			//добавляем станционные блоки жд станции
			for (int i = 0; i < 4; i++)
			{
				// Blocks 4 to 7 trail back from the station: for slot 50 with startConst 50 they
				// land at z 2550, 2250, 2050 and 1750.
				int road = 4;
				float startConstLocal = startConst;
				switch (i)
				{
					case 0:
						road = 4;
						startConstLocal = startConst;
						break;

					case 1:
						road = 5;
						startConstLocal = startConst - 300;
						break;

					case 2:
						road = 6;
						startConstLocal = startConst - 500;
						break;

					case 3:
						road = 7;
						startConstLocal = startConst - 800;
						break;
				}

				Vector3 pos2 = new Vector3();
				pos2.x = 17f;
				pos2.y += roadList[road].GetComponent<SpriteRenderer>().bounds.size.y / 2;
				pos2.z += countObjects * startConst + startConstLocal;
				GameObject go2 = roadStack[road].Get();
				go2.transform.position = pos2;
				go2.SetActive(true);
				allBlocks.Add(go2);
			}

		}
		else
		if ((countObjects % 50 > 1 && countObjects % 50 < 48) && choose <= 3)
		{

			//добавляем остальные объекты - препятствия, ландшафт
			Vector3 pos = new Vector3();
			bool isBlock = false;
			GameObject go1 = null;
			// Scenery uses a pitch of startConst - 10, so with startConst 50, slot 10 lands at z
			// 450 (10 * 40 + 50).
			pos.z += countObjects * (startConst - 10) + startConst;

			// randomObject0 runs from 0 to 99, so each threshold below is a percent chance.
			int randomObject0 = UnityEngine.Random.Range(0, 100);
			int randomObject = 0;
			switch (choose)
			{
				case 1:
					// World 1 odds: one of indices 0 to 2 at 5%, index 2 at another 5%, index 3 at
					// 10%, index 4 at 10%, a bridge from 6 to 8 at 2%, and index 5 for the
					// remaining 68%.
					if (randomObject0 < 5)
					{
						isBlock = true;//можно на железную дорогу проехать
						randomObject = UnityEngine.Random.Range(0, 3);
					}
					else
					if (randomObject0 < 10)
					{
						isBlock = true; //на дорогу автомобилистов встать нельзя
						randomObject = 2;
					}
					else
					if (randomObject0 < 20)
					{
						isBlock = true; //на дорогу автомобилистов встать нельзя
						randomObject = 3;
					}
					else
					if (randomObject0 < 30)
					{
						isBlock = true; //на дорогу автомобилистов встать нельзя
						randomObject = 4;
					}
					else
					if (randomObject0 < 32)
					{
						// Not a block, so the bridge keeps only its 150 offset to one side and
						// skips the side spacing below.
						isBlock = false;//можно мост проехать
						randomObject = UnityEngine.Random.Range(6, 9);

						int rl = UnityEngine.Random.Range(0, 2);
						if (rl < 1)
						{
							pos.x -= 150f;
						}
						else
						{
							pos.x += 150f;
						}
					}
					else
						{
							isBlock = true; //нельзя просто так рядом стоять
							randomObject = 5;
						}
					pos.y += objectsList1[randomObject].GetComponent<SpriteRenderer>().bounds.size.y / 2;
					break;

				case 2:
					// World 2: 30% for one of 0 to 3, otherwise one of 4 to 11; every pick is a
					// block.
					if (randomObject0 < 30)
					{
						isBlock = true; //на дорогу нельзя встать
						randomObject = UnityEngine.Random.Range(0, 4);
					}
					else
					{
						isBlock = true; //на дорогу нельзя встать
						randomObject = UnityEngine.Random.Range(4, 12);
					}
					pos.y += objectsList2[randomObject].GetComponent<SpriteRenderer>().bounds.size.y / 2;
					break;

				case 3:

					// Bridges 11 to 13 appear only in slots 6 to 44, at 5%; a roll under 5 outside
					// those slots drops to the next branch.
					if (randomObject0 < 5 && countObjects % 50 > 5 && countObjects % 50 < 45)
					{
						isBlock = false; //можно мост проехать
						randomObject = UnityEngine.Random.Range(11, 14);
					}
					else
					if (randomObject0 < 7)
					{
						// Indices 0 to 2 get a 150 offset and, as blocks, the side spacing below
						// on top: for example -150 then -60 gives x -210.
						isBlock = true; //можно на железную дорогу встать
						randomObject = UnityEngine.Random.Range(0, 3);
						int rl = UnityEngine.Random.Range(0, 2);
						if (rl < 1)
						{
							pos.x -= 150f;
						}
						else
						{
							pos.x += 150f;
						}
					}
					else
					if (randomObject0 < 10)
					{
						isBlock = true; //можно на железную дорогу встать
						randomObject = UnityEngine.Random.Range(14, 18);

					}
					else
					if (randomObject0 < 20)
					{
						isBlock = true; //нельзя встать
						randomObject = UnityEngine.Random.Range(18, 26);
					}
					else
					{
						isBlock = true; //нельзя встать
						randomObject = UnityEngine.Random.Range(3, 11);
					}

					pos.y += objectsList3[randomObject].GetComponent<SpriteRenderer>().bounds.size.y / 2;
					break;
			}

			// Blocks are pushed to a random side of the track: left by 46 to 79, right by 32 to 79
			// (the int Range excludes 80), plus 10 more for world 3 indices 18 and 19.
			if (isBlock)
			{
				int rl = UnityEngine.Random.Range(0, 2);
				if (rl < 1)
				{
					float randomPos = UnityEngine.Random.Range(46, 80);
					int block = 0;
					if (choose == 3)
					{
						if (randomObject == 18 || randomObject == 19)
						{
							block = 10;
						}
					}
					pos.x = pos.x - randomPos - block;
				}
				else
				{
					float randomPos = UnityEngine.Random.Range(32, 80);
					int block = 0;
					if (choose == 3)
					{
						if (randomObject == 18 || randomObject == 19)
						{
							block = 10;
						}
					}
					pos.x = pos.x + randomPos + block;
				}
			}

			// Every case draws from objStack; this branch only runs for worlds 1 to 3, the worlds
			// Awake filled objStack for.
			switch (choose)
			{
				case 1:
					go1 = objStack[randomObject].Get();
					break;

				case 2:
					go1 = objStack[randomObject].Get();
					break;

				case 3:
					go1 = objStack[randomObject].Get();
					break;

			}

			go1.transform.position = pos;
			go1.SetActive(true);
			allBlocks.Add(go1);

		}

		// The counter advances on every call, empty slots included, so stations are exactly 50
		// calls apart.
		countObjects++;

		//уничтожаем пройденные объекты
		destroyObjects();
	}

	/// <summary>
	/// Each call starts its successor before ending; the chain stops after the first spawn that
	/// finds the state is no longer Move.
	/// </summary>
	IEnumerator repeatRailsWait(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		repeatRails();
		// The coroutine keeps rescheduling itself while the train moves (at a station it ends and
		// startRepeatAll starts it again), and it waits less at higher speed. Above 80 it spawns
		// rails every 0.1 s; at 20 or below, every 0.8 s.
		if (trainState == Enums.TrainState.Move)
		{
			float newWaitTime;
			if (speedCamera > 80f)
			{
				newWaitTime = 0.1f;
			}
			else
				if (speedCamera > 60f)
			{
				newWaitTime = 0.3f;
			}
			else
				if (speedCamera > 40f)
			{
				newWaitTime = 0.5f;
			}
			else
				if (speedCamera > 20f)
			{
				newWaitTime = 0.6f;
			}
			else
			{
				newWaitTime = 0.8f;
			}
			StartCoroutine(repeatRailsWait(newWaitTime));
		}

	}//repeatRailsWait()

	/// <summary>
	/// Same chain as repeatRailsWait but for addBlock, with longer waits from 0.2 s above 80 to 1 s
	/// at 20 or below; at speed 50, blocks come every 0.6 s against rails every 0.5 s.
	/// </summary>
	IEnumerator addBlockWait(float waitTime)
	{
		yield return new WaitForSeconds(waitTime);
		addBlock();
		if (trainState == Enums.TrainState.Move)
		{
			float newWaitTime;
			if (speedCamera > 80f)
			{
				newWaitTime = 0.2f;
			}
			else
				if (speedCamera > 60f)
			{
				newWaitTime = 0.4f;
			}
			else
				if (speedCamera > 40f)
			{
				newWaitTime = 0.6f;
			}
			else
				if (speedCamera > 20f)
			{
				newWaitTime = 0.8f;
			}
			else
			{
				newWaitTime = 1f;
			}
			StartCoroutine(addBlockWait(newWaitTime));
		}

	}//addBlockWait()

	//нажата кнопка гудка
	public void beepButton()
	{
		// Presses while the horn is still playing are ignored.
		if (!SoundManager.instance.IsPlaying("beep" + choose))
		{
			SoundManager.instance.Play("beep" + choose, false, true);
		}
	}

	//нажата кнопка закрытия дверей (проигрывается анимация закрытия дверей и подсчет пассажиров в вагоне)
	public void closeDoors()
	{
		// Allowed only in the station window once waitPassWait has set the doors to Opened. None
		// blocks repeat presses for the 1.5 s before waitPassWait closes the doors and releases
		// the train.
		if (checkStationDoors() && doorState == Enums.DoorState.Opened)
		{
			doorState = Enums.DoorState.None;
			currentTrain.lampDoor.SetActive(false);
			if (!SoundManager.instance.IsPlaying("doors" + choose))
			{
				SoundManager.instance.Play("doors" + choose, false, true);
			}
			waitPassWaitCour = waitPassWait(1.5f, true);
			StartCoroutine(waitPassWaitCour);

			// Tutorial step two completes here, only after step one, and shows the tutor3 text
			// with the third arrow.
			if (PlayerPrefs.GetInt("tutor2") == 0 && PlayerPrefs.GetInt("tutor1") != 0)
			{
				PlayerPrefs.SetInt("tutor2", 1);
				tutorMenu.SetActive(true);
				SFun.getChildGameObject(tutorMenu, "tutor_text_inner").GetComponent<Text>().text = LanguageController.GetString("tutor3");
				SFun.getChildGameObject(tutorMenu, "tutor_text").SetActive(true);
				if (cabin == 1)
				{
					SFun.getChildGameObject(tutorMenu, "tutor_arrow1").SetActive(false);
					SFun.getChildGameObject(tutorMenu, "tutor_arrow2").SetActive(false);
					SFun.getChildGameObject(tutorMenu, "tutor_arrow3").SetActive(true);
				}
				else
					if (cabin == 2)
					{
						SFun.getChildGameObject(tutorMenu, "tutor_arrow4").SetActive(false);
						SFun.getChildGameObject(tutorMenu, "tutor_arrow5").SetActive(false);
						SFun.getChildGameObject(tutorMenu, "tutor_arrow6").SetActive(true);
					}
					else
					{
						SFun.getChildGameObject(tutorMenu, "tutor_arrow7").SetActive(false);
						SFun.getChildGameObject(tutorMenu, "tutor_arrow8").SetActive(false);
						SFun.getChildGameObject(tutorMenu, "tutor_arrow9").SetActive(true);
					}
			}
		}
	}

	//нажата кнопка открытия дверей (проигрывается анимация открытия дверей и подсчет пассажиров в вагоне)
	public void openDoors()
	{
		// Needs the station window and closed doors. It stops the train at once through
		// stopTrainStation, and passengers change after 1.5 s.
		if (checkStationDoors() && doorState == Enums.DoorState.Closed)
		{
			doorState = Enums.DoorState.None;
			currentTrain.lampDoor.SetActive(true);
			if (!SoundManager.instance.IsPlaying("doors" + choose))
			{
				SoundManager.instance.Play("doors" + choose, false, true);
			}
			stopTrainStation();
			waitPassWaitCour = waitPassWait(1.5f, false);
			StartCoroutine(waitPassWaitCour);

			// Completes tutorial step one and shows the tutor2 text with the second arrow.
			if (PlayerPrefs.GetInt("tutor1") == 0)
			{
				PlayerPrefs.SetInt("tutor1", 1);
				tutorMenu.SetActive(true);
				SFun.getChildGameObject(tutorMenu, "tutor_text_inner").GetComponent<Text>().text = LanguageController.GetString("tutor2");
				SFun.getChildGameObject(tutorMenu, "tutor_text").SetActive(true);
				if (cabin == 1)
				{
					SFun.getChildGameObject(tutorMenu, "tutor_arrow1").SetActive(false);
					SFun.getChildGameObject(tutorMenu, "tutor_arrow2").SetActive(true);
					SFun.getChildGameObject(tutorMenu, "tutor_arrow3").SetActive(false);
				}
				else
					if (cabin == 2)
					{
						SFun.getChildGameObject(tutorMenu, "tutor_arrow4").SetActive(false);
						SFun.getChildGameObject(tutorMenu, "tutor_arrow5").SetActive(true);
						SFun.getChildGameObject(tutorMenu, "tutor_arrow6").SetActive(false);
					}
					else
					{
						SFun.getChildGameObject(tutorMenu, "tutor_arrow7").SetActive(false);
						SFun.getChildGameObject(tutorMenu, "tutor_arrow8").SetActive(true);
						SFun.getChildGameObject(tutorMenu, "tutor_arrow9").SetActive(false);
					}
			}
		}
	}

	/// <summary>
	/// After the delay, close false finishes opening: passengers board and leave, and the doors
	/// read Opened. close true finishes closing: doors go Closed, the train returns to Move at
	/// speed 0 under slider control, this station is locked against reopening, and a traffic light
	/// turns green.
	/// </summary>
	IEnumerator waitPassWait(float waitTime, bool close)
	{

		yield return new WaitForSeconds(waitTime);

		if (!close)
		{
			if (!SoundManager.instance.IsPlaying("cheer" + choose))
			{
				SoundManager.instance.Play("cheer" + choose, false, true);
			}
			int countmax = 1000;
			// Each boarding and leaving count falls between 300 and 999.
			int countmin = 300;
			int countIn = UnityEngine.Random.Range(countmin, countmax);
			int countOut = UnityEngine.Random.Range(countmin, countmax);
			countpasstrain += countIn;
			// Example: 500 aboard, 400 in and 950 out gives -50, which is clamped to 0. On the
			// first stop of the session the 950 isn't subtracted.
			if (!startGame)
			{
				countpasstrain -= countOut;
			}
			if (countpasstrain <= 0)
			{
				countpasstrain = 0;
			}
			countPassTrain.number = countpasstrain;
			doorState = Enums.DoorState.Opened;
		}
		else
		{
			doorState = Enums.DoorState.Closed;
			trainState = Enums.TrainState.Move;
			stationDoors = true;
			startGame = false;
			if (trafficLightArray.Count > 0)
			{
				for (int i = 0; i < trafficLightArray.Count; i++)
				{
					// Turns green the first light in list order that is behind the camera or
					// within 200 ahead; for a light at 2590, that means camera z 2390 or more.
					if (trafficLightArray[i].transform.position.z - 200 <= mainCam.transform.position.z)
					{
						SFun.getChildGameObject(trafficLightArray[i], "red_light").SetActive(false);
						SFun.getChildGameObject(trafficLightArray[i], "green_light").SetActive(true);
						break;
					}
				}
			}
		}
		yield break;
	}

	//Уничтожаем пройденные объекты
	private void destroyObjects()
	{
		// Pooled rails, lights and blocks are deactivated once more than destroyConst (50 by
		// default) behind the camera, and terrain once ten times that. This runs only from
		// addBlock, so cleanup follows the block spawn rate.
		if (allBlocks.Count > 0)
		{
			for (int i = 0; i < allBlocks.Count; i++)
			{
				if (allBlocks[i].transform.position.z + destroyConst < mainCam.transform.position.z)
				{
					allBlocks[i].SetActive(false);
					continue;
				}
			}
		}

		if (allRails.Count > 0)
		{
			for (int i = 0; i < allRails.Count; i++)
			{
				if (allRails[i].transform.position.z + destroyConst < mainCam.transform.position.z)
				{
					allRails[i].SetActive(false);
					continue;
				}
			}
		}

		if (allLight.Count > 0)
		{
			for (int i = 0; i < allLight.Count; i++)
			{
				if (allLight[i].transform.position.z + destroyConst < mainCam.transform.position.z)
				{
					allLight[i].SetActive(false);
					continue;
				}
			}
		}

		if (allGrass.Count > 0)
		{
			for (int i = 0; i < allGrass.Count; i++)
			{
				if (allGrass[i].transform.position.z + destroyConst * 10 < mainCam.transform.position.z)
				{
					allGrass[i].SetActive(false);
					continue;
				}
			}
		}

		if (stationArray.Count > 0)
		{
			for (int i = 0; i < stationArray.Count; i++)
			{
				if (stationArray[i].transform.position.z + destroyConst < mainCam.transform.position.z)
				{
					// Passing a station resets stationStop and stationDoors, so lamps and doors
					// work again at the next station.
					stationStop = false;
					stationDoors = false;
					Destroy(stationArray[i]);
					stationArray.Remove(stationArray[i]);
					continue;
				}
			}
		}

		if (trafficLightArray.Count > 0)
		{
			for (int i = 0; i < trafficLightArray.Count; i++)
			{
				if (trafficLightArray[i].transform.position.z + destroyConst < mainCam.transform.position.z)
				{
					Destroy(trafficLightArray[i]);
					trafficLightArray.Remove(trafficLightArray[i]);
					continue;
				}
			}
		}
	}
}
