using System.Collections.Generic;
using UnityEngine;

//Пул копий одного префаба, неактивная копия свободна
public class GOStack
{
	private GameObject parent;
	private GameObject prefab;
	private List<GameObject> objects = new List<GameObject>();

	public GOStack(GameObject parent, GameObject prefab, int count)
	{
		this.parent = parent;
		this.prefab = prefab;
		for (int i = 0; i < count; i++)
		{
			add();
		}
	}

	//Выдаем свободную копию, если все заняты - создаем новую
	public GameObject Get()
	{
		foreach (GameObject go in objects)
		{
			if (!go.activeSelf)
			{
				return go;
			}
		}
		return add();
	}

	private GameObject add()
	{
		GameObject go = GameObject.Instantiate(prefab);
		go.transform.parent = parent.transform;
		go.SetActive(false);
		objects.Add(go);
		return go;
	}
}
