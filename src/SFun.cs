using UnityEngine;

//Общие функции для объектов сцены
public static class SFun
{
	//Родитель объекта: 0 - прямой родитель, каждый следующий уровень на шаг выше
	public static GameObject getParentGameObject(GameObject go, int level)
	{
		Transform parent = go.transform.parent;
		for (int i = 0; i < level; i++)
		{
			parent = parent.parent;
		}
		return parent.gameObject;
	}

	//Первый потомок с таким именем на любой глубине, активный или нет
	public static GameObject getChildGameObject(GameObject go, string name)
	{
		for (int i = 0; i < go.transform.childCount; i++)
		{
			GameObject child = go.transform.GetChild(i).gameObject;
			if (child.name == name)
			{
				return child;
			}
			child = getChildGameObject(child, name);
			if (child != null)
			{
				return child;
			}
		}
		return null;
	}

	//Текстура земли мира, общая для всех участков
	public static void LoadTerrain(TerrainData terrainData, int index)
	{
		TerrainLayer layer = new TerrainLayer();
		layer.diffuseTexture = MainController.instance.terrainTexture[index];
		terrainData.terrainLayers = new TerrainLayer[] { layer };
	}
}
