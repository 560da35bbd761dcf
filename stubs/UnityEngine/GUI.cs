// A plain stand-in for the Unity engine's immediate-mode GUI and GUI elements. Nothing is painted:
// what a frame draws is kept as lines of text, so that a player or a test can read the screen.
using System;
using System.Collections.Generic;
using System.Globalization;

namespace UnityEngine
{
	public sealed class GUIStyle
	{
		public string name;
	}

	public sealed class GUISkin : Object
	{
		public GUIStyle[] customStyles = new GUIStyle[0];
		public GUIStyle FindStyle(string styleName) { return Array.Find(customStyles, s => s.name == styleName); }
		public GUIStyle GetStyle(string styleName) { return FindStyle(styleName); }
	}

	// A blank placeholder that has only its name.
	public sealed class Texture2D : Object
	{
		public Texture2D(int width, int height) { }
	}

	public sealed class GUIText : Component
	{
		public string text = "";
		public int fontSize;
	}

	public sealed class GUITexture : Component
	{
		public Color color = new Color(0.5f, 0.5f, 0.5f, 0.5f);
		public Rect pixelInset;
	}

	// One thing that a frame drew: rect in screen pixels from the top left, and for a texture the
	// width left visible by the groups that clip it.
	public sealed class Drawn
	{
		public string kind, text, style;
		public Rect rect;
		public float shown;
		public override string ToString()
		{
			return kind + " \"" + text + "\"" + (style == null ? "" : " " + style) + " " + rect
				+ (kind == "texture" ? " shown " + shown.ToString("0.##", CultureInfo.InvariantCulture) : "");
		}
	}

	public enum EventType { Repaint }

	// OnGUI is sent once a frame, as that frame's Repaint event.
	public sealed class Event
	{
		public EventType type;
		public static Event current { get; } = new Event { type = EventType.Repaint };
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		public static GUISkin skin;
		static readonly Stack<KeyValuePair<Vector2, Rect>> groups = new Stack<KeyValuePair<Vector2, Rect>>();
		static List<Drawn> drawing = new List<Drawn>();

		// What the last frame drew.
		public static List<Drawn> drawn { get; private set; } = new List<Drawn>();

		internal static void Frame(IEnumerable<MonoBehaviour> behaviours)
		{
			drawing = new List<Drawn>();
			foreach (MonoBehaviour b in behaviours)
			{
				matrix = Matrix4x4.identity;
				groups.Clear();
				Engine.Send(b, "OnGUI");
			}
			foreach (GameObject o in Engine.Objects)
			{
				if (o.GetComponent<GUIText>() is GUIText t)
				{
					Vector3 p = o.transform.position;
					drawing.Add(new Drawn { kind = "text", text = t.text, style = "size " + t.fontSize, rect = new Rect(p.x * Screen.width, (1 - p.y) * Screen.height, 0, 0) });
				}
				if (o.GetComponent<GUITexture>() is GUITexture g && g.color.a >= 0.005f)
				{
					Rect r = g.pixelInset;
					drawing.Add(new Drawn { kind = "guitexture", text = o.name, style = "alpha " + g.color.a.ToString("0.00", CultureInfo.InvariantCulture), rect = new Rect(r.x, Screen.height - r.y - r.height, r.width, r.height) });
				}
			}
			drawn = drawing;
		}

		static Rect ToScreen(Rect r)
		{
			Vector2 offset = groups.Count > 0 ? groups.Peek().Key : Vector2.zero;
			Vector3 a = matrix.MultiplyPoint(new Vector3(r.x + offset.x, r.y + offset.y, 0));
			Vector3 b = matrix.MultiplyPoint(new Vector3(r.x + offset.x + r.width, r.y + offset.y + r.height, 0));
			return new Rect(a.x, a.y, b.x - a.x, b.y - a.y);
		}

		static Rect Clip(Rect r)
		{
			if (groups.Count == 0) return r;
			Rect c = groups.Peek().Value;
			float x = Math.Max(r.x, c.x), y = Math.Max(r.y, c.y);
			return new Rect(x, y, Math.Max(0, Math.Min(r.x + r.width, c.x + c.width) - x), Math.Max(0, Math.Min(r.y + r.height, c.y + c.height) - y));
		}

		static Rect Draw(string kind, Rect position, string text, GUIStyle style)
		{
			var d = new Drawn { kind = kind, text = text, style = style == null ? null : style.name, rect = ToScreen(position) };
			Rect visible = Clip(d.rect);
			d.shown = visible.width;
			drawing.Add(d);
			return visible;
		}

		public static void Label(Rect position, string text, GUIStyle style) { Draw("label", position, text, style); }

		// True when this frame's click falls in the visible part of the button; the click is then used up.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Rect visible = Draw("button", position, text, style);
			if (Input.click is Vector2 c && visible.Contains(c))
			{
				Input.click = null;
				return true;
			}
			return false;
		}

		public static void DrawTexture(Rect position, Texture2D image) { Draw("texture", position, image == null ? "" : image.name, null); }

		public static void BeginGroup(Rect position)
		{
			Vector2 offset = groups.Count > 0 ? groups.Peek().Key : Vector2.zero;
			Rect clip = Clip(ToScreen(position));
			groups.Push(new KeyValuePair<Vector2, Rect>(new Vector2(offset.x + position.x, offset.y + position.y), clip));
		}

		public static void EndGroup() { groups.Pop(); }
	}
}
