// Stand-in for Unity's UI components, not the engine's: only the values the game reads and sets.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text = string.Empty;
	}

	public class Slider : Component
	{
		public float value;
	}
}
