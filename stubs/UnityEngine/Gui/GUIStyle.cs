// Engine stand-in: IMGUI styles and skins (GUISkin, GUIStyle, GUIStyleState, RectOffset, GUIContent).
using System;
using System.Collections.Generic;

namespace UnityEngine
{
	public class GUIContent
	{
		public string text;
		public GUIContent() { text = ""; }
		public GUIContent(string text) { this.text = text; }
	}

	public class RectOffset
	{
		public int left, right, top, bottom;
		public RectOffset() { }
		public RectOffset(int left, int right, int top, int bottom) { this.left = left; this.right = right; this.top = top; this.bottom = bottom; }
		public int horizontal { get { return left + right; } }
		public int vertical { get { return top + bottom; } }
	}

	public class GUIStyleState
	{
		public Color textColor = Color.black;
	}

	public class GUIStyle
	{
		public string name = "";
		public int fontSize;
		public GUIStyleState normal = new GUIStyleState();
		public RectOffset padding = new RectOffset();

		public GUIStyle() { }
		public GUIStyle(string name) { this.name = name; }

		// No font data here: glyphs are taken as 0.55 em wide and lines as 1.2 em high (default size 13).
		public Vector2 CalcSize(GUIContent content)
		{
			string text = content == null || content.text == null ? "" : content.text;
			int size = fontSize > 0 ? fontSize : 13;
			string[] lines = text.Split('\n');
			int longest = 0;
			foreach (var l in lines) longest = Math.Max(longest, l.Length);
			float w = (float)Math.Ceiling(longest * size * 0.55f) + padding.horizontal;
			float h = (float)Math.Ceiling(lines.Length * size * 1.2f) + padding.vertical;
			return new Vector2(w, h);
		}

		public static implicit operator GUIStyle(string str) { return GUI.skin.GetStyle(str); }
	}

	public class GUISkin : ScriptableObject
	{
		internal static readonly GUISkin Default = new GUISkin { name = "DefaultSkin" };
		readonly Dictionary<string, GUIStyle> styles = new Dictionary<string, GUIStyle>(StringComparer.OrdinalIgnoreCase);

		/// <summary>
		/// Only label, button and box are built here, while Unity's GUISkin also carries toggle,
		/// textField, window, scrollbar and other built-in styles; in this stub those names are
		/// reached only through GetStyle, which makes a blank style for each.
		/// </summary>
		public GUISkin()
		{
			label = Add("label"); button = Add("button"); box = Add("box");
		}

		GUIStyle Add(string n) { var s = new GUIStyle(n); styles[n] = s; return s; }

		public GUIStyle label { get; set; }
		public GUIStyle button { get; set; }
		public GUIStyle box { get; set; }

		// Missing custom styles are created on first use, so a skin built without its asset still keeps the values the game sets.
		public GUIStyle GetStyle(string styleName)
		{
			GUIStyle s;
			if (styleName == null) styleName = "";
			if (string.Equals(styleName, "label", StringComparison.OrdinalIgnoreCase)) return label;
			if (string.Equals(styleName, "button", StringComparison.OrdinalIgnoreCase)) return button;
			if (string.Equals(styleName, "box", StringComparison.OrdinalIgnoreCase)) return box;
			if (!styles.TryGetValue(styleName, out s)) s = Add(styleName);
			return s;
		}
	}
}
