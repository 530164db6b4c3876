// Stand-in for what the Unity 4 player does around the scripts (not Unity's code): it keeps the live
// objects, sends the scripts' messages, loads the scenes that a host registers, and runs the frame loop
// with its input, Invoke, coroutines and 2D physics (Physics2D.cs). A host (the example, the tests) drives it.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>The scenes that Application.LoadLevel can load: each builds its objects.</summary>
		public static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		/// <summary>False once Application.Quit has taken effect.</summary>
		public static bool running { get; private set; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Component> components = new List<Component>();
		internal static bool mouseDown;
		internal static Vector2 mousePoint;
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>();

		class Waiting
		{
			public MonoBehaviour behaviour;
			public string method;
			public IEnumerator routine;
			public float at;
			public int frame;
		}

		static readonly List<Object> doomed = new List<Object>();
		static readonly List<Waiting> invokes = new List<Waiting>(), routines = new List<Waiting>();
		static bool loading, inFrame, quitting;
		static string nextLevel;
		static int frameCount;

		static Engine() { running = true; }

		/// <summary>Forgets every object, even those kept by DontDestroyOnLoad: a new launch.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) Erase(go);
			doomed.Clear();
			invokes.Clear();
			routines.Clear();
			keys.Clear();
			mouseDown = quitting = false;
			nextLevel = null;
			running = true;
		}

		internal static void Added(Component c)
		{
			components.Add(c);
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null && !loading && c.gameObject.activeInHierarchy) Wake(b);
		}

		static void Wake(MonoBehaviour b)
		{
			b.awoken = true;
			b.Send("Awake");
			if (Live(b)) b.Send("OnEnable");
		}

		internal static bool Live(MonoBehaviour b)
		{
			return !b.destroyed && b.enabled && b.gameObject.activeInHierarchy;
		}

		static MonoBehaviour[] Behaviours()
		{
			return components.OfType<MonoBehaviour>().ToArray();
		}

		/// <summary>Sends a message to every enabled behaviour on an active object.</summary>
		public static void Broadcast(string message, object arg = null)
		{
			foreach (MonoBehaviour b in Behaviours())
				if (Live(b)) b.Send(message, arg);
		}

		/// <summary>An object and its active children became active or inactive.</summary>
		internal static void Activate(GameObject go, bool on)
		{
			if (loading) return;
			foreach (MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToArray())
			{
				if (on && !b.awoken) Wake(b);
				else if (b.enabled && b.awoken)
				{
					if (!on) routines.RemoveAll(r => r.behaviour == b);
					b.Send(on ? "OnEnable" : "OnDisable");
				}
			}
			foreach (Transform child in go.transform.children.ToArray())
				if (child.gameObject.activeSelf) Activate(child.gameObject, on);
		}

		/// <summary>Takes effect at the end of the frame.</summary>
		internal static void Destroy(Object obj)
		{
			if (!doomed.Contains(obj)) doomed.Add(obj);
		}

		static void Sweep()
		{
			foreach (Object obj in doomed.ToArray())
			{
				if (obj.destroyed) continue;
				GameObject go = obj as GameObject;
				MonoBehaviour b = obj as MonoBehaviour;
				if (go != null && go.activeInHierarchy) Activate(go, false);
				else if (b != null && b.awoken && Live(b)) b.Send("OnDisable");
				Erase(obj);
			}
			doomed.Clear();
		}

		static void Erase(Object obj)
		{
			obj.destroyed = true;
			GameObject go = obj as GameObject;
			if ((object)go == null)
			{
				Component c = (Component)obj;
				c.gameObject.components.Remove(c);
				components.Remove(c);
				return;
			}
			foreach (Transform child in go.transform.children) Erase(child.gameObject);
			foreach (Component c in go.components)
			{
				c.destroyed = true;
				components.Remove(c);
			}
			objects.Remove(go);
		}

		internal static void LoadLevel(string name)
		{
			if (inFrame) nextLevel = name;
			else Load(name);
		}

		/// <summary>Destroys the scene before, but for what DontDestroyOnLoad keeps, builds the new one,
		/// and once it all exists sends Awake and OnEnable to its active behaviours.</summary>
		static void Load(string name)
		{
			foreach (GameObject go in objects.ToArray())
			{
				Transform root = go.transform;
				while (root.parent != null) root = root.parent;
				if (!root.gameObject.keep) Destroy(go);
			}
			Sweep();
			int first = components.Count;
			loading = true;
			try
			{
				scenes[name]();
			}
			finally
			{
				loading = false;
			}
			foreach (MonoBehaviour b in components.Skip(first).OfType<MonoBehaviour>().ToArray())
				if (!b.destroyed && !b.awoken && b.gameObject.activeInHierarchy) Wake(b);
			Sweep();
		}

		internal static void Quit()
		{
			if (inFrame)
			{
				quitting = true;
				return;
			}
			Broadcast("OnApplicationQuit");
			running = false;
		}

		internal static void Invoke(MonoBehaviour b, string method, float delay)
		{
			invokes.Add(new Waiting { behaviour = b, method = method, at = Time.time + delay });
		}

		internal static void StartCoroutine(MonoBehaviour b, IEnumerator routine)
		{
			Resume(new Waiting { behaviour = b, routine = routine });
		}

		static void Resume(Waiting w)
		{
			routines.Remove(w);
			if (!w.routine.MoveNext()) return;
			WaitForSeconds wait = w.routine.Current as WaitForSeconds;
			w.at = Time.time + (wait == null ? 0f : wait.seconds);
			w.frame = frameCount;
			routines.Add(w);
		}

		static bool Due(Waiting w)
		{
			return w.at <= Time.time + 1e-4f && w.frame < frameCount;
		}

		/// <summary>Mouse button 0 pressed for one frame, at a GUI point.</summary>
		public static void Click(float x, float y)
		{
			mouseDown = true;
			mousePoint = new Vector2(x, y);
			Frame();
		}

		/// <summary>A key pressed for one frame.</summary>
		public static void Press(KeyCode key)
		{
			keys.Add(key);
			Frame();
		}

		/// <summary>One frame of Time.deltaTime: Start, 2D physics, the UI's input (a tk2dUIItem click, say), Update,
		/// Invoke, coroutines, OnGUI, then the level load, the destroys and the quit that the frame asked
		/// for.</summary>
		public static void Frame(Action ui = null)
		{
			inFrame = true;
			frameCount++;
			Time.time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours())
			{
				if (b.awoken && !b.started && Live(b))
				{
					b.started = true;
					b.Send("Start");
				}
			}
			Physics2D.Step();
			if (ui != null) ui();
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Live(b)) b.Send("Update");
			foreach (Waiting w in invokes.Where(Due).OrderBy(w => w.at).ToArray())
			{
				invokes.Remove(w);
				w.behaviour.Send(w.method);
			}
			foreach (Waiting w in routines.Where(Due).ToArray())
				if (routines.Contains(w)) Resume(w);
			foreach (MonoBehaviour b in Behaviours())
				if (b.started && Live(b)) b.Send("OnGUI");
			mouseDown = false;
			keys.Clear();
			inFrame = false;
			if (nextLevel != null)
			{
				string level = nextLevel;
				nextLevel = null;
				Load(level);
			}
			Sweep();
			if (quitting) Quit();
		}
	}
}
