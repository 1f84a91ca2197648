// Stand-in for Unity's UI components: the host's `show` reads what they hold, and its `tap` runs
// a Button's onClick while the button is interactable.
namespace UnityEngine.UI
{
	public class Text : Component
	{
		public string text;
	}

	public class Image : Component
	{
		public Sprite sprite;
		public Color color = Color.white;
	}

	public class Button : Component
	{
		public bool interactable = true;
		public Action onClick;
	}
}
