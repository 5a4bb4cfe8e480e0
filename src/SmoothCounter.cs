using UnityEngine;
using UnityEngine.UI;

//Счетчик, который за секунду плавно доходит до нового числа
public class SmoothCounter : MonoBehaviour
{
	private int target;
	private float shown;
	//изменение за секунду
	private float step;

	public int number
	{
		set
		{
			target = value;
			step = target - shown;
		}
	}

	void Update()
	{
		shown += step * Time.deltaTime;
		if ((step >= 0 && shown >= target) || (step < 0 && shown <= target))
		{
			shown = target;
		}
		GetComponent<Text>().text = string.Empty + (int)shown;
	}
}
