// Stand-in for the engine (UnityEngine): time, input, screen, GUI, the page and the download server.
// The host sets the input; drawing and page calls are recorded for the host, never rendered or sent.
using System;
using System.Collections.Generic;
using System.IO;
using System.Linq;

namespace UnityEngine
{
	public static class Time
	{
		public static float deltaTime { get; internal set; }
		public static float time { get; internal set; }
		public static float realtimeSinceStartup { get; internal set; }
		public static float timeScale = 1;
	}

	public static class Screen
	{
		/// <summary>
		/// Fixed at 600 by 800 here, unlike Unity, whose read-only properties report the player
		/// window's size.
		/// </summary>
		public static int width = 600;
		public static int height = 800;
		public static bool showCursor = true;
	}

	public static class Physics
	{
		public static Vector3 gravity = new Vector3(0, -9.81f, 0);
	}

	public static class QualitySettings
	{
		public static QualityLevel currentLevel = QualityLevel.Good;
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			EngineHost.Record("log " + message);
		}
	}

	public static class Input
	{
		internal static HashSet<string> held = new HashSet<string>();
		internal static HashSet<string> heldBefore = new HashSet<string>();
		internal static bool mouseHeld;
		internal static bool mouseHeldBefore;
		internal static Vector2 pointer;

		static string KeyName(KeyCode key)
		{
			switch (key)
			{
				case KeyCode.UpArrow: return "up";
				case KeyCode.DownArrow: return "down";
				case KeyCode.LeftArrow: return "left";
				case KeyCode.RightArrow: return "right";
				case KeyCode.KeypadEnter: return "enter";
			}
			return key.ToString().ToLowerInvariant();
		}

		public static bool GetKey(string name) { return held.Contains(name); }
		public static bool GetKey(KeyCode key) { return GetKey(KeyName(key)); }
		public static bool GetKeyUp(string name) { return heldBefore.Contains(name) && !held.Contains(name); }
		public static bool GetKeyUp(KeyCode key) { return GetKeyUp(KeyName(key)); }
		/// <summary>
		/// Only the left button (0) can read as held in this stub, while Unity also reports the
		/// right and middle buttons.
		/// </summary>
		public static bool GetMouseButton(int button) { return button == 0 && mouseHeld; }
		public static bool anyKey { get { return held.Count > 0 || mouseHeld; } }
		public static bool anyKeyDown { get { return held.Any(key => !heldBefore.Contains(key)) || (mouseHeld && !mouseHeldBefore); } }
		public static Vector3 mousePosition { get { return new Vector3(pointer.x, Screen.height - pointer.y, 0); } }
	}

	public class Event
	{
		public static Event current = new Event();

		public Vector2 mousePosition
		{
			get
			{
				Vector3 local = GUI.matrix.InverseMultiplyPoint(new Vector3(Input.pointer.x, Input.pointer.y, 0));
				return new Vector2(local.x, local.y);
			}
		}
	}

	public class RectOffset
	{
		public int left;
		public int right;
		public int top;
		public int bottom;
	}

	public class GUIStyleState
	{
		public Color textColor;
		public Texture2D background;
	}

	public class GUIStyle
	{
		public Font font;
		public TextAnchor alignment;
		public RectOffset padding = new RectOffset();
		public GUIStyleState normal = new GUIStyleState();
		public GUIStyleState hover = new GUIStyleState();
	}

	public static class GUI
	{
		public static Matrix4x4 matrix = Matrix4x4.identity;
		internal static string typed = "";

		static void Draw(string kind, Rect position, string content)
		{
			EngineHost.Drawn.Add(kind + " " + position + " " + content);
		}

		static string Describe(Texture image)
		{
			return image == null ? "(no texture)" : "[" + image.name + "]";
		}

		public static void Label(Rect position, string text) { Draw("label", position, text); }
		/// <summary>
		/// The style is ignored here, while Unity uses its font, alignment, padding and colors.
		/// </summary>
		public static void Label(Rect position, string text, GUIStyle style) { Draw("label", position, text); }
		public static void Label(Rect position, Texture image) { Draw("label", position, Describe(image)); }
		public static void Label(Rect position, Texture image, GUIStyle style) { Draw("label", position, Describe(image)); }
		public static void DrawTexture(Rect position, Texture image) { Draw("texture", position, Describe(image)); }
		public static void DrawTexture(Rect position, Texture image, ScaleMode scaleMode) { Draw("texture", position, Describe(image)); }

		// True when the host clicked inside the button in this frame.
		public static bool Button(Rect position, string text, GUIStyle style)
		{
			Draw("button", position, text);
			return Input.mouseHeld && !Input.mouseHeldBefore && position.Contains(Event.current.mousePosition);
		}

		public static string TextField(Rect position, string text, int maxLength)
		{
			// Typed text is added at the end whether or not the field has focus, unlike Unity,
			// which edits only the focused field.
			text = text + typed;
			typed = "";
			if (text.Length > maxLength)
			{
				text = text.Substring(0, maxLength);
			}
			Draw("textfield", position, text);
			return text;
		}

		/// <summary>
		/// Does nothing in this stub, while in Unity it names the next control so that FocusControl
		/// can give it keyboard focus.
		/// </summary>
		public static void SetNextControlName(string name)
		{
		}

		public static void FocusControl(string name)
		{
		}
	}

	public static class GUILayout
	{
		/// <summary>
		/// These layout calls do nothing here, while in Unity they add space and group controls in
		/// automatic layout.
		/// </summary>
		public static void Space(float pixels)
		{
		}

		public static void BeginHorizontal()
		{
		}

		public static void EndHorizontal()
		{
		}
	}

	// Immediate-mode drawing: nothing is rendered here.
	public static class GL
	{
		public const int QUADS = 7;
		public static void PushMatrix() { }
		public static void PopMatrix() { }
		public static void LoadOrtho() { }
		public static void Begin(int mode) { }
		public static void End() { }
		public static void Color(Color c) { }
		public static void TexCoord(Vector3 v) { }
		public static void Vertex3(float x, float y, float z) { }
	}

	public static class Application
	{
		// Where the program was really loaded from: this machine's folder, never the hosted game's address.
		public static string srcValue { get { return new Uri(AppContext.BaseDirectory).AbsoluteUri + "fixfree.unity3d"; } }
		public static string absoluteURL { get { return srcValue; } }

		public static void LoadLevel(string name)
		{
			EngineHost.Record("load scene " + name);
			EngineHost.pendingScene = name;
		}

		public static void ExternalCall(string functionName, params object[] args)
		{
			EngineHost.Record("page call " + functionName + "(" + string.Join(", ", args) + ")");
		}

		public static void ExternalEval(string script)
		{
			EngineHost.Record("page eval " + script);
		}
	}

	public static class Resources
	{
		public static Object Load(string path)
		{
			return EngineHost.manifest.Load(path, false);
		}
	}

	public class AssetBundle : Object
	{
		public Object Load(string name)
		{
			return EngineHost.manifest.Load(name, true);
		}
	}

	// The download server is not reached: a request is done at once and serves the manifest's bundles.
	public class WWW
	{
		public string url;

		public WWW(string url)
		{
			this.url = url;
			EngineHost.Record("download " + url);
		}

		public bool isDone { get { return true; } }
		public float progress { get { return 1; } }
		public string error { get { return null; } }
		public AssetBundle assetBundle { get { return new AssetBundle(); } }
	}

	public class YieldInstruction
	{
	}

	public class WaitForSeconds : YieldInstruction
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class WaitForFixedUpdate : YieldInstruction
	{
	}

	public class Coroutine : YieldInstruction
	{
		internal bool done;
	}
}
