/*
 * Looks up interface texts by key in a fixed table; the dictionary indexer throws
 * KeyNotFoundException for an unknown key.
 */
using System.Collections.Generic;

//Тексты интерфейса
public static class LanguageController
{
	private static Dictionary<string, string> strings = new Dictionary<string, string>
	{
		{ "km", " km" },
		{ "tutor1", "Open the doors at the station" },
		{ "tutor2", "Close the doors" },
		{ "tutor3", "Move the speed lever to drive" }
	};

	public static string GetString(string key)
	{
		return strings[key];
	}
}
