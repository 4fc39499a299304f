// Engine stand-in: Unity 4 screen-space GUI components (GUIElement, GUITexture, GUIText).
namespace UnityEngine
{
	public class GUIElement : Behaviour
	{
		public Rect pixelInset { get; set; }

		// Screen rect = inset offset by transform.position in screen fractions; y counts from the bottom.
		public bool HitTest(Vector3 screenPosition)
		{
			Vector3 p = transform.position;
			Rect r = pixelInset;
			Rect screen = new Rect(p.x * Screen.width + r.x, p.y * Screen.height + r.y, r.width, r.height);
			return screen.Contains(new Vector2(screenPosition.x, screenPosition.y));
		}
	}

	public class GUITexture : GUIElement
	{
		public Texture texture { get; set; }
		public Color color { get; set; } = new Color(0.5f, 0.5f, 0.5f, 0.5f);
	}

	public class GUIText : GUIElement
	{
		public string text { get; set; } = "";
		public Color color { get; set; } = Color.white;
	}
}
