// Stand-in for the Unity engine: the host's side. It loads a scene built in code, steps frames at a
// fixed 1/60 s (invokes, FixedUpdate, Rigidbody2D velocity, triggers, mouse, Update, OnGUI, destroys)
// and passes on what the host feeds: touches, buttons, keys, a mouse click, the app's pause.
using System;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		internal class Pending { public MonoBehaviour target; public string method; public double due; }

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Pending> invokes = new List<Pending>();
		internal static readonly List<Object> destroyQueue = new List<Object>();
		internal static double now;
		static bool loading;
		static HashSet<long> overlaps = new HashSet<long>();
		static readonly Dictionary<(Type, string, int), MethodInfo> methods = new Dictionary<(Type, string, int), MethodInfo>();

		// Host: a mouse click at this screen point on the next frame (GUI buttons, OnMouseDown).
		public static Vector2? click;

		// Host: as a scene load does, objects built in build get their Awake only once all are wired.
		public static void LoadScene(Action build)
		{
			loading = true;
			try { build(); }
			finally { loading = false; }
			foreach (GameObject go in objects.ToArray()) AwakeObject(go);
		}

		// Host: a template (prefab) takes no part in the scene; Instantiate makes scene objects of it.
		public static GameObject Template(GameObject go)
		{
			go.template = true;
			return go;
		}

		// Host: forgets the scene, the time and the input; saves (PlayerPrefs) stay.
		public static void Reset()
		{
			foreach (GameObject go in objects)
			{
				go.destroyed = true;
				foreach (Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			overlaps.Clear();
			now = 0;
			Time.timeScale = 1;
			click = null;
			Input.Clear();
			GUI.drawn.Clear();
			Application.requestedLevel = -1;
			Application.openedURLs.Clear();
			Social.reported.Clear();
		}

		public static void Step(int frames = 1)
		{
			for (int i = 0; i < frames; i++) Frame();
		}

		static void Frame()
		{
			now += Time.deltaTime;
			StartAll();
			for (Pending next = Due(); next != null; next = Due())
			{
				invokes.Remove(next);
				Call(next.target, next.method, new object[0]);
			}
			Each("FixedUpdate");
			foreach (Rigidbody2D body in Live<Rigidbody2D>())
				body.transform.position += (Vector3)(body.velocity * Time.deltaTime);
			Triggers();
			if (click.HasValue && Camera.main)
			{
				Collider2D hit = Physics2D.OverlapPoint(Camera.main.ScreenToWorldPoint(click.Value));
				if (hit) hit.gameObject.SendMessage("OnMouseDown");
			}
			StartAll();
			Each("Update");
			GUI.drawn.Clear();
			Each("OnGUI");
			foreach (Object o in destroyQueue.ToArray())
			{
				if (o is GameObject go) DestroyTree(go);
				else if (o is Component c) { c.gameObject.components.Remove(c); c.destroyed = true; }
			}
			destroyQueue.Clear();
			Input.Clear();
			click = null;
		}

		// Host: the app sent to the background (true) and brought back (false).
		public static void Pause(bool paused)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>()) Call(b, "OnApplicationPause", new object[] { paused });
		}

		internal static List<T> Live<T>() where T : Component
		{
			var list = new List<T>();
			foreach (GameObject go in objects)
				if (go.inScene && go.activeInHierarchy)
					foreach (Component c in go.components) if (c is T t) list.Add(t);
			return list;
		}

		static Pending Due()
		{
			Pending next = null;
			foreach (Pending p in invokes)
				if (p.due <= now + 1e-6 && (next == null || p.due < next.due)) next = p;
			return next;
		}

		internal static void AwakeTree(GameObject go)
		{
			AwakeObject(go);
			foreach (Transform child in go.transform) if (child.gameObject.activeInHierarchy) AwakeTree(child.gameObject);
		}

		static void AwakeObject(GameObject go)
		{
			if (loading || !go.inScene) return;
			foreach (Component c in go.components.ToArray())
				if (c is MonoBehaviour b && !b.awoken && go.activeInHierarchy)
				{
					b.awoken = true;
					Call(b, "Awake", new object[0]);
				}
		}

		static void StartAll()
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (!b.started && b.awoken && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed)
				{
					b.started = true;
					Call(b, "Start", new object[0]);
				}
		}

		static void Each(string method)
		{
			foreach (MonoBehaviour b in Live<MonoBehaviour>())
				if (b.started && b.enabled && b.gameObject.activeInHierarchy && !b.destroyed)
				{
					GUI.matrix = Matrix4x4.identity;
					Call(b, method, new object[0]);
				}
		}

		// Sweeps along x: colliders sorted by their left edge, each compared only with those that begin
		// before its right edge; the enters go out in the order of the colliders in the scene.
		static void Triggers()
		{
			List<Collider2D> colliders = Live<Collider2D>().FindAll(c => c.enabled);
			var spans = new List<(float left, float right, int index)>();
			for (int i = 0; i < colliders.Count; i++)
			{
				float x = colliders[i].center.x, half = colliders[i].halfWidth;
				spans.Add((x - half, x + half, i));
			}
			spans.Sort((p, q) => p.left.CompareTo(q.left));
			var current = new HashSet<long>();
			var entered = new List<(int, int)>();
			for (int s = 0; s < spans.Count; s++)
				for (int t = s + 1; t < spans.Count && spans[t].left <= spans[s].right + 1e-4f; t++)
				{
					int i = Math.Min(spans[s].index, spans[t].index), j = Math.Max(spans[s].index, spans[t].index);
					Collider2D a = colliders[i], b = colliders[j];
					if (a.gameObject == b.gameObject || !a.Overlaps(b)) continue;
					long key = ((long)Math.Min(a.id, b.id) << 32) | (long)Math.Max(a.id, b.id);
					current.Add(key);
					if (!overlaps.Contains(key)) entered.Add((i, j));
				}
			overlaps = current;
			entered.Sort();
			foreach ((int i, int j) in entered)
			{
				colliders[i].gameObject.SendMessage("OnTriggerEnter2D", colliders[j]);
				colliders[j].gameObject.SendMessage("OnTriggerEnter2D", colliders[i]);
			}
		}

		static void DestroyTree(GameObject go)
		{
			go.destroyed = true;
			foreach (Component c in go.components) c.destroyed = true;
			invokes.RemoveAll(p => p.target.gameObject == go);
			foreach (Transform child in go.transform) DestroyTree(child.gameObject);
			objects.Remove(go);
		}

		// Calls a method by name on the behaviour's class or its base classes, as the engine does;
		// a script's exception is printed and the frame goes on.
		internal static void Call(MonoBehaviour target, string name, object[] args)
		{
			var key = (target.GetType(), name, args.Length);
			if (!methods.TryGetValue(key, out MethodInfo method))
			{
				for (Type t = target.GetType(); method == null && t != typeof(MonoBehaviour); t = t.BaseType)
					method = Array.Find(t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly),
						m => m.Name == name && m.GetParameters().Length == args.Length);
				methods[key] = method;
			}
			if (method == null) return;
			try { method.Invoke(target, args); }
			catch (TargetInvocationException e) { Console.WriteLine("Exception in " + target.GetType().Name + "." + name + ": " + e.InnerException); }
		}
	}
}
