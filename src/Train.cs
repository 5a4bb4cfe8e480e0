using UnityEngine;
using UnityEngine.UI;

//Кабина и характеристики поезда, значения задаются в сцене
public class Train
{
	//компоненты кабины
	[System.Serializable]
	public class Cabin
	{
		public GameObject cabin;
		public Slider speedSlider;
		public GameObject emergencyStop, speedArrow, tahoArrow, doors, beep;
		public GameObject lampDoor, lampStop, lampStation;
	}

	//выбранные двигатель, торможение и экстренный тормоз
	[System.Serializable]
	public class Prefs
	{
		public int currentEngine, currentStop, currentBrake;
	}

	//границы трех диапазонов скорости и ускорение в каждом за кадр
	[System.Serializable]
	public class Engine
	{
		public float slowSpeedLimit, middleSpeedLimit, highSpeedLimit;
		public float slowSpeed, middleSpeed, highSpeed;
	}

	//замедление за кадр в тех же диапазонах
	[System.Serializable]
	public class Stop
	{
		public float slowStop, middleStop, highStop;
	}

	//экстренное торможение за кадр
	[System.Serializable]
	public class Brake
	{
		public float emergencyStop;
	}
}
