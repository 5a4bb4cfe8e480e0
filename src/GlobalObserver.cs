using UnityEngine;

//Выбор игрока: мир и кабина
public class GlobalObserver : MonoBehaviour
{
	public static GlobalObserver inst;

	//номер мира ( 1 - дорога, 2 - деревня, 3 - город, 4 - космос)
	public int WorldNumber;
	//номер кабины (1 - 3)
	public int cabineNumber;

	private void Awake()
	{
		inst = this;
	}
}
