// Stand-in for the engine (UnityEngine): the part that runs the game. The host (the start program or a
// test) registers the scenes, loads one, sets the input and runs frames; the engine calls the
// behaviours' messages, runs coroutines and invokes, destroys objects and loads scenes, and records
// what was drawn and what was logged. An exception in a behaviour is logged and the frame goes on.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Linq;
using System.Reflection;
using System.Text.RegularExpressions;

namespace UnityEngine
{
	public static class EngineHost
	{
		internal class PendingInvoke
		{
			public MonoBehaviour target;
			public string method;
			public float due;
		}

		class RunningCoroutine
		{
			public MonoBehaviour owner;
			public IEnumerator routine;
			public object waitingFor;
			public float resumeAt;
			public Coroutine handle = new Coroutine();
		}

		class PendingDestroy
		{
			public Object target;
			public float due;
		}

		internal static readonly List<GameObject> liveObjects = new List<GameObject>();
		internal static readonly List<PendingInvoke> invokes = new List<PendingInvoke>();
		static readonly List<RunningCoroutine> coroutines = new List<RunningCoroutine>();
		static readonly List<PendingDestroy> destroys = new List<PendingDestroy>();
		static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		static readonly Dictionary<string, Type> types = new Dictionary<string, Type>();
		internal static string pendingScene;
		internal static ResourceManifest manifest = new ResourceManifest(Path.Combine(AppContext.BaseDirectory, "resources.txt"));

		/// <summary>Seconds of real time that one frame takes.</summary>
		public static float FrameTime = 0.02f;

		/// <summary>What the game logged since the last frame began: sounds, scene loads, page calls, downloads, errors.</summary>
		public static readonly List<string> Log = new List<string>();

		/// <summary>What the game drew in the last frame's OnGUI: labels, buttons, textures, text fields.</summary>
		public static readonly List<string> Drawn = new List<string>();

		public static IEnumerable<GameObject> Objects { get { return liveObjects.Where(live => live).ToList(); } }

		public static void RegisterScene(string name, Action build)
		{
			scenes[name] = build;
		}

		/// <summary>Loads a scene at once, as the engine does with the first scene.</summary>
		public static void LoadScene(string name)
		{
			foreach (GameObject root in liveObjects.Where(live => live && live.transform.parent == null && !live.keptOnLoad).ToList())
			{
				DestroyNow(root);
			}
			liveObjects.RemoveAll(gone => !gone);
			Action build;
			if (scenes.TryGetValue(name, out build))
			{
				build();
			}
			else
			{
				Record("error: no scene named " + name);
			}
		}

		/// <summary>Forgets every object, scene, timer and setting, as a new start of the engine.</summary>
		public static void Reset(int seed)
		{
			foreach (GameObject live in liveObjects.ToList())
			{
				live.destroyed = true;
			}
			liveObjects.Clear();
			invokes.Clear();
			coroutines.Clear();
			destroys.Clear();
			scenes.Clear();
			Log.Clear();
			Drawn.Clear();
			pendingScene = null;
			manifest = new ResourceManifest(manifest.path);
			Time.timeScale = 1;
			Time.time = 0;
			Time.deltaTime = 0;
			Time.realtimeSinceStartup = 0;
			Physics.gravity = new Vector3(0, -9.81f, 0);
			QualitySettings.currentLevel = QualityLevel.Good;
			Screen.showCursor = true;
			Input.held.Clear();
			Input.heldBefore.Clear();
			Input.mouseHeld = false;
			Input.mouseHeldBefore = false;
			Input.pointer = new Vector2(0, 0);
			GUI.typed = "";
			Random.generator = new System.Random(seed);
		}

		/// <summary>Moves the mouse pointer, in screen pixels from the top left.</summary>
		public static void MoveMouse(float x, float y)
		{
			Input.pointer = new Vector2(x, y);
		}

		/// <summary>Text typed into the focused text field in the next frame.</summary>
		public static void Type(string text)
		{
			GUI.typed = text;
		}

		/// <summary>Runs one frame with these keys held (and the mouse button, when click is set).</summary>
		public static void Frame(bool click, params string[] keys)
		{
			Input.heldBefore = Input.held;
			Input.held = new HashSet<string>(keys);
			Input.mouseHeldBefore = Input.mouseHeld;
			Input.mouseHeld = click;
			Log.Clear();
			Drawn.Clear();
			// Time moves by a fixed FrameTime per frame, not by the real clock as in Unity, so
			// runs with the same input and seed can be repeated.
			Time.realtimeSinceStartup += FrameTime;
			Time.deltaTime = FrameTime * Time.timeScale;
			Time.time += Time.deltaTime;

			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (!behaviour.started)
				{
					behaviour.started = true;
					object result = Send(behaviour, "Start");
					if (result is IEnumerator)
					{
						StartCoroutine(behaviour, (IEnumerator)result);
					}
				}
			}
			// FixedUpdate is sent exactly once per frame here, while Unity sends it zero or more
			// times per frame to keep a fixed time step.
			SendAll("FixedUpdate");
			ResumeCoroutines(true);
			SendAll("Update");
			ResumeCoroutines(false);
			// No LateUpdate is sent, unlike Unity, which calls it after every Update.
			foreach (PendingInvoke due in invokes.Where(pending => Time.time >= pending.due).ToList())
			{
				invokes.Remove(due);
				if (due.target)
				{
					Send(due.target, due.method);
				}
			}
			foreach (MonoBehaviour behaviour in Behaviours().Where(on => on.started && on.camera))
			{
				Send(behaviour, "OnPostRender");
			}
			foreach (MonoBehaviour behaviour in Behaviours().Where(on => on.started))
			{
				GUI.matrix = Matrix4x4.identity;
				// OnGUI is sent once per frame here; Unity sends it at least twice per frame, for
				// layout and repaint, and again for each input event.
				Send(behaviour, "OnGUI");
			}
			foreach (PendingDestroy due in destroys.Where(pending => Time.time >= pending.due).ToList())
			{
				destroys.Remove(due);
				DestroyNow(due.target);
			}
			liveObjects.RemoveAll(gone => !gone);
			if (pendingScene != null)
			{
				string scene = pendingScene;
				pendingScene = null;
				LoadScene(scene);
			}
		}

		/// <summary>Runs frames with no input until the given seconds of real time have passed.</summary>
		public static void Wait(float seconds)
		{
			for (float waited = 0; waited < seconds; waited += FrameTime)
			{
				Frame(false);
			}
		}

		/// <summary>Calls a message on every behaviour of a game object, as the engine does for collisions, triggers and clicks.</summary>
		public static void SendMessage(GameObject target, string message, params object[] args)
		{
			foreach (MonoBehaviour behaviour in target.components.OfType<MonoBehaviour>().ToList())
			{
				Send(behaviour, message, args);
			}
		}

		internal static void Record(string entry)
		{
			Log.Add(entry);
		}

		static List<MonoBehaviour> Behaviours()
		{
			return liveObjects.Where(live => live).SelectMany(live => live.components.OfType<MonoBehaviour>()).Where(on => on && on.enabled).ToList();
		}

		static void SendAll(string message)
		{
			foreach (MonoBehaviour behaviour in Behaviours())
			{
				if (behaviour.started && behaviour)
				{
					Send(behaviour, message);
				}
			}
		}

		static object Send(MonoBehaviour behaviour, string message, params object[] args)
		{
			MethodInfo method = behaviour.GetType().GetMethod(message, BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.Instance, null, args.Select(arg => arg.GetType()).ToArray(), null);
			if (method == null)
			{
				return null;
			}
			try
			{
				return method.Invoke(behaviour, args);
			}
			catch (TargetInvocationException failure)
			{
				Record("error: " + behaviour.GetType().Name + "." + message + ": " + failure.InnerException.GetType().Name + ": " + failure.InnerException.Message);
				return null;
			}
		}

		internal static void Awaken(Component component)
		{
			if (component is MonoBehaviour)
			{
				Send((MonoBehaviour)component, "Awake");
			}
		}

		internal static Type FindType(string name)
		{
			Type found;
			if (!types.TryGetValue(name, out found))
			{
				found = AppDomain.CurrentDomain.GetAssemblies().SelectMany(SafeTypes).FirstOrDefault(type => type.Name == name && typeof(Component).IsAssignableFrom(type));
				types[name] = found;
			}
			return found;
		}

		static IEnumerable<Type> SafeTypes(Assembly assembly)
		{
			try
			{
				return assembly.GetTypes();
			}
			catch (ReflectionTypeLoadException partial)
			{
				return partial.Types.Where(type => type != null);
			}
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			RunningCoroutine running = new RunningCoroutine { owner = owner, routine = routine };
			coroutines.Add(running);
			Step(running);
			return running.handle;
		}

		internal static void StopCoroutines(MonoBehaviour owner)
		{
			coroutines.RemoveAll(running => running.owner == owner);
		}

		static void Step(RunningCoroutine running)
		{
			bool more;
			try
			{
				more = running.routine.MoveNext();
			}
			catch (Exception failure)
			{
				Record("error: " + running.owner.GetType().Name + " coroutine: " + failure.GetType().Name + ": " + failure.Message);
				more = false;
			}
			if (!more)
			{
				running.handle.done = true;
				coroutines.Remove(running);
				return;
			}
			running.waitingFor = running.routine.Current;
			if (running.waitingFor is WaitForSeconds)
			{
				running.resumeAt = Time.time + ((WaitForSeconds)running.waitingFor).seconds;
			}
		}

		static void ResumeCoroutines(bool fixedStep)
		{
			foreach (RunningCoroutine running in coroutines.ToList())
			{
				if (!running.owner)
				{
					coroutines.Remove(running);
					continue;
				}
				object waiting = running.waitingFor;
				bool ready = fixedStep ? waiting is WaitForFixedUpdate : !(waiting is WaitForFixedUpdate);
				if (waiting is WaitForSeconds)
				{
					ready = Time.time >= running.resumeAt;
				}
				if (waiting is WWW)
				{
					ready = ((WWW)waiting).isDone;
				}
				if (waiting is Coroutine)
				{
					ready = ((Coroutine)waiting).done;
				}
				if (ready)
				{
					Step(running);
				}
			}
		}

		internal static void ScheduleDestroy(Object target, float delay)
		{
			destroys.Add(new PendingDestroy { target = target, due = Time.time + delay });
		}

		static void DestroyNow(Object target)
		{
			if (!target)
			{
				return;
			}
			if (target is Transform)
			{
				return;
			}
			if (target is GameObject)
			{
				GameObject gameObject = (GameObject)target;
				foreach (Transform child in gameObject.transform.children.ToList())
				{
					DestroyNow(child.gameObject);
				}
				foreach (Component component in gameObject.components.ToList())
				{
					DestroyNow(component);
				}
				gameObject.transform.destroyed = true;
				gameObject.transform.SetParentLocal(null);
				gameObject.destroyed = true;
				return;
			}
			if (target is Component)
			{
				Component component = (Component)target;
				if (component is MonoBehaviour && ((MonoBehaviour)component).enabled && component.gameObject.isLive)
				{
					// OnDestroy, which Unity sends to each script being destroyed, is never sent
					// here; only OnDisable is.
					Send((MonoBehaviour)component, "OnDisable");
				}
				component.gameObject.components.Remove(component);
			}
			target.destroyed = true;
		}
	}

	// The game's resource manifest (resources.txt, shipped beside the game's sources): every asset that
	// the game loads by name, with its kind, and for a prefab its tag, components and named children.
	// A '#' in a name stands for a number. Prefabs are made from it on first load and then kept.
	internal class ResourceManifest
	{
		class Entry
		{
			public string kind;
			public string name;
			public string tag = "Untagged";
			public Vector3 position;
			public List<string> components = new List<string>();
			public List<Entry> children = new List<Entry>();
		}

		internal readonly string path;
		readonly List<Entry> resources = new List<Entry>();
		readonly List<Entry> bundles = new List<Entry>();
		readonly Dictionary<string, Object> loaded = new Dictionary<string, Object>();
		bool read;

		public ResourceManifest(string path)
		{
			this.path = path;
		}

		void Read()
		{
			read = true;
			List<Entry> section = resources;
			Stack<KeyValuePair<int, Entry>> parents = new Stack<KeyValuePair<int, Entry>>();
			foreach (string raw in File.ReadAllLines(path))
			{
				string line = raw.TrimEnd();
				string text = line.TrimStart();
				if (text.Length == 0 || text.StartsWith("#"))
				{
					continue;
				}
				if (text == "[resources]" || text == "[bundles]")
				{
					section = text == "[resources]" ? resources : bundles;
					continue;
				}
				int depth = line.Length - text.Length;
				int space = text.IndexOf(' ');
				Entry entry = new Entry { kind = text.Substring(0, space) };
				string rest = text.Substring(space + 1);
				int colon = rest.IndexOf(" :");
				if (colon >= 0)
				{
					entry.components.AddRange(rest.Substring(colon + 2).Split(new[] { ' ' }, StringSplitOptions.RemoveEmptyEntries));
					rest = rest.Substring(0, colon);
				}
				int at = rest.IndexOf(" at=");
				if (at >= 0)
				{
					float[] xyz = rest.Substring(at + 4).Trim().Split(',').Select(number => float.Parse(number, CultureInfo.InvariantCulture)).ToArray();
					entry.position = new Vector3(xyz[0], xyz[1], xyz[2]);
					rest = rest.Substring(0, at);
				}
				int tag = rest.IndexOf(" tag=");
				if (tag >= 0)
				{
					entry.tag = rest.Substring(tag + 5).Trim();
					rest = rest.Substring(0, tag);
				}
				entry.name = rest.Trim();
				while (parents.Count > 0 && parents.Peek().Key >= depth)
				{
					parents.Pop();
				}
				if (depth > 0 && parents.Count > 0)
				{
					parents.Peek().Value.children.Add(entry);
				}
				else
				{
					section.Add(entry);
				}
				parents.Push(new KeyValuePair<int, Entry>(depth, entry));
			}
		}

		public Object Load(string name, bool fromBundle)
		{
			if (!read)
			{
				Read();
			}
			string key = (fromBundle ? "bundle:" : "resource:") + name;
			Object asset;
			if (loaded.TryGetValue(key, out asset))
			{
				return asset;
			}
			foreach (Entry entry in fromBundle ? bundles : resources)
			{
				if (Regex.IsMatch(name, "^" + Regex.Escape(entry.name).Replace("\\#", "\\d+") + "$"))
				{
					asset = Make(entry, name.Substring(name.LastIndexOf('/') + 1), null);
					loaded[key] = asset;
					return asset;
				}
			}
			return null;
		}

		static Object Make(Entry entry, string name, Transform parent)
		{
			Object asset;
			switch (entry.kind)
			{
				case "texture": asset = new Texture2D(); break;
				case "material": asset = new Material(""); break;
				case "audio": asset = new AudioClip(); break;
				case "font": asset = new Font(); break;
				case "shader": asset = new Shader(); break;
				case "anim": asset = new AnimationClip(); break;
				case "mesh": asset = new Mesh(); break;
				case "prefab":
				case "child": asset = MakePrefab(entry, name, parent); break;
				default: throw new InvalidDataException("resources.txt: unknown kind " + entry.kind);
			}
			asset.name = name;
			return asset;
		}

		static GameObject MakePrefab(Entry entry, string name, Transform parent)
		{
			GameObject prefab = new GameObject(name, false);
			prefab.tag = entry.tag;
			prefab.transform.SetParentLocal(parent);
			prefab.transform.localPosition = entry.position;
			foreach (string component in entry.components)
			{
				string[] parts = component.Split('=');
				Type type = EngineHost.FindType(parts[0]);
				if (type == null)
				{
					throw new InvalidDataException("resources.txt: no component class " + parts[0]);
				}
				Component added = prefab.AddComponent(type);
				if (added is MeshFilter)
				{
					// A blank mesh, with as many vertices as the manifest gives.
					((MeshFilter)added).mesh = new Mesh { name = name, vertices = new Vector3[parts.Length > 1 ? int.Parse(parts[1], CultureInfo.InvariantCulture) : 0] };
				}
			}
			foreach (Entry child in entry.children)
			{
				Make(child, child.name, prefab.transform);
			}
			return prefab;
		}
	}
}
