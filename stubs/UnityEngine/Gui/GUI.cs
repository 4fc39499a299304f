// Engine stand-in: immediate-mode GUI (GUI, GUIUtility); draw calls are recorded as text lines for the Host.
using System.Collections.Generic;

namespace UnityEngine
{
	public static class GUI
	{
		public static List<string> Drawn = new List<string>();
		public static Vector2? PendingClick;
		static GUISkin currentSkin;

		public static int depth { get; set; }
		public static Color color { get; set; } = Color.white;
		public static Matrix4x4 matrix { get; set; } = Matrix4x4.identity;
		public static GUISkin skin
		{
			get { return currentSkin ?? (currentSkin = GUISkin.Default); }
			set { currentSkin = value ?? GUISkin.Default; }
		}

		public static void BeginFrame()
		{
			Drawn.Clear();
			BeginOnGUI();
		}

		// Unity resets this state before every OnGUI call; the frame loop may call it per behaviour.
		public static void BeginOnGUI()
		{
			currentSkin = null;
			color = Color.white;
			matrix = Matrix4x4.identity;
			depth = 0;
		}

		public static void Label(Rect position, string text) { Label(position, text, skin.label); }
		/// <summary>
		/// Labels and boxes only append a text line to Drawn; rect, style and color are ignored.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Drawn.Add("Label \"" + text + "\""); }

		public static void Box(Rect position, string text) { Box(position, text, skin.box); }
		public static void Box(Rect position, string text, GUIStyle style) { Drawn.Add("Box \"" + text + "\""); }

		public static bool Button(Rect position, string text) { return Button(position, text, skin.button); }
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Drawn.Add("Button \"" + text + "\"");
			// Returns true for the first button whose rect holds the pending click after the
			// inverse matrix, then clears the click so no later button takes it.
			if (!PendingClick.HasValue) return false;
			Vector2 p = PendingClick.Value;
			Vector3 local = matrix.inverse.MultiplyPoint3x4(new Vector3(p.x, p.y, 0f));
			if (!position.Contains(new Vector2(local.x, local.y))) return false;
			PendingClick = null;
			return true;
		}

		public static void DrawTexture(Rect position, Texture image) { RecordTexture(image); }
		public static void DrawTextureWithTexCoords(Rect position, Texture image, Rect texCoords) { RecordTexture(image); }

		static void RecordTexture(Texture image)
		{
			if (image != null && !string.IsNullOrEmpty(image.name)) Drawn.Add("DrawTexture " + image.name);
		}
	}

	public static class GUIUtility
	{
		public static void RotateAroundPivot(float angle, Vector2 pivotPoint)
		{
			Vector3 pivot = new Vector3(pivotPoint.x, pivotPoint.y, 0f);
			Matrix4x4 rotate = Matrix4x4.TRS(pivot, Quaternion.Euler(0f, 0f, angle), Vector3.one)
				* Matrix4x4.TRS(-pivot, Quaternion.identity, Vector3.one);
			GUI.matrix = rotate * GUI.matrix;
		}
	}
}
