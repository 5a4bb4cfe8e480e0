//Состояния поезда и дверей
public static class Enums
{
	public enum TrainState
	{
		None,
		Move,
		Station
	}

	public enum DoorState
	{
		Closed,
		Opened,
		None
	}
}
