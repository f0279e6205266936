// Plain stand-in for the game engine: the host's side (not an engine API). It holds the scene,
// steps frames, runs coroutines, contacts and animation events, clones objects and loads levels.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Host
	{
		internal static List<GameObject> scene = new List<GameObject>();
		internal static List<Object> destroyQueue = new List<Object>();
		internal static List<Coroutine> routines = new List<Coroutine>();
		internal static List<Vector2> taps = new List<Vector2>();
		static Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		static bool loading;
		internal static int frame, pendingLevel = -1;

		/// <summary>Where printed lines go; every line is also kept in Printed.</summary>
		public static TextWriter Out = Console.Out;
		public static List<string> Printed = new List<string>();
		/// <summary>What the last frame's OnGUI calls drew.</summary>
		public static List<string> Drawn = new List<string>();

		public static void Print(string line) { Printed.Add(line); Out.WriteLine(line); }
		public static IEnumerable<GameObject> Objects { get { return scene.Where(g => g.selfActive).ToList(); } }
		public static void RegisterLevel(int level, Action build) { levels[level] = build; }
		public static void Tap(float x, float y) { taps.Add(new Vector2(x, y)); }

		/// <summary>Clears the scene, time, prefs and records, for a new run in the same process.</summary>
		public static void Reset()
		{
			foreach (GameObject g in scene.ToList()) Remove(g);
			routines.Clear(); destroyQueue.Clear(); taps.Clear(); touching.Clear(); Printed.Clear(); Drawn.Clear();
			PlayerPrefs.prefs.Clear();
			frame = 0; pendingLevel = -1;
			Time.timeScale = 1; Time.time = Time.realtimeSinceStartup = Time.deltaTime = 0;
			GUI.color = Color.white; GUI.skin = null;
		}

		/// <summary>Builds level i with what was registered: all but DontDestroyOnLoad objects go first.</summary>
		public static void LoadLevel(int level)
		{
			foreach (GameObject g in scene.Where(g => g.transform.parent == null && !g.keep).ToList()) Remove(g);
			touching.Clear();
			Application.loadedLevel = level;
			loading = true;
			try { levels[level](); }
			finally { loading = false; }
			foreach (GameObject g in scene.ToList()) Awake(g);
		}

		/// <summary>Takes an object and its children out of the scene, to serve as a prefab.</summary>
		public static GameObject Prefab(GameObject g)
		{
			g.inScene = false;
			scene.Remove(g);
			foreach (Transform child in g.transform) Prefab(child.gameObject);
			return g;
		}

		public static void Press(GameObject g, bool down) { CallAll(g, down ? "OnMouseDown" : "OnMouseUp", null); }

		/// <summary>One frame: Start, contacts, Update, coroutines, LateUpdate, OnGUI, animation events, destroys.</summary>
		public static void Step(float seconds)
		{
			frame++;
			Time.deltaTime = seconds * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.realtimeSinceStartup += seconds;
			// Objects made by a Start are started too, so that every object has started before its contacts.
			for (List<Behaviour> fresh; (fresh = Live(false).Where(b => !b.started && Alive(b)).ToList()).Count > 0;)
				foreach (Behaviour b in fresh)
				{
					if (!Alive(b)) continue;
					b.started = true;
					if (b is Animation a) { if (a.playAutomatically && a.clip != null) a.Play(); }
					else if (Call(b, "Start", null, out object result) && result is IEnumerator e) StartRoutine((MonoBehaviour)b, e, null);
				}
			Contacts();
			Phase("Update");
			foreach (Coroutine r in routines.ToList()) if (Alive(r.owner) && Ready(r)) Advance(r);
			Phase("LateUpdate");
			Drawn.Clear();
			Phase("OnGUI");
			taps.Clear();
			foreach (Animation a in Live(true).OfType<Animation>()) a.Advance(Time.deltaTime);
			foreach (Object o in destroyQueue.ToList()) DestroyNow(o);
			destroyQueue.Clear();
			if (pendingLevel >= 0) { int level = pendingLevel; pendingLevel = -1; LoadLevel(level); }
		}

		public static void Run(float seconds, float step = 1f / 30)
		{
			for (float t = 0; t < seconds - step / 2; t += step) Step(step);
		}

		/// <summary>The components of the scene's active objects.</summary>
		static IEnumerable<Component> Components() { return scene.Where(g => g.selfActive).SelectMany(g => g.components); }

		static List<Behaviour> Live(bool startedOnly)
		{
			return Components().OfType<Behaviour>().Where(b => b.enabled && (b.started || !startedOnly)).ToList();
		}

		static bool Alive(Component c) { return c && c.gameObject && c.gameObject.selfActive && c.gameObject.inScene; }

		static void Phase(string name)
		{
			foreach (Behaviour b in Live(true)) if (b is MonoBehaviour && Alive(b) && b.enabled) Call(b, name, null);
		}

		internal static void Awake(GameObject g)
		{
			if (loading || !g.inScene || !g.selfActive) return;
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList())
				if (!b.awoken) { b.awoken = true; Call(b, "Awake", null); }
		}

		internal static Type TypeNamed(string name)
		{
			return AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(name) ?? a.GetType("UnityEngine." + name))
				.FirstOrDefault(t => t != null && typeof(Component).IsAssignableFrom(t));
		}

		internal static MethodInfo Method(Type type, string name)
		{
			if (!methods.TryGetValue((type, name), out MethodInfo m))
			{
				for (Type t = type; m == null && t != null && t != typeof(MonoBehaviour); t = t.BaseType)
					m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
						.Where(x => x.Name == name && x.GetParameters().Length <= 1).OrderBy(x => x.GetParameters().Length).FirstOrDefault();
				methods[(type, name)] = m;
			}
			return m;
		}

		internal static bool Call(Component target, string name, object value) { return Call(target, name, value, out _); }

		static bool Call(Component target, string name, object value, out object result)
		{
			result = null;
			MethodInfo m = Method(target.GetType(), name);
			if (m == null) return false;
			ParameterInfo[] ps = m.GetParameters();
			object arg = ps.Length == 1 && value != null && !ps[0].ParameterType.IsInstanceOfType(value)
				? Convert.ChangeType(value, ps[0].ParameterType) : value;
			try { result = m.Invoke(target, ps.Length == 0 ? null : new[] { arg }); }
			catch (TargetInvocationException e) { System.Runtime.ExceptionServices.ExceptionDispatchInfo.Capture(e.InnerException).Throw(); }
			return true;
		}

		static void CallAll(GameObject g, string name, object value)
		{
			foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>().ToList()) if (b.enabled && Alive(b)) Call(b, name, value);
		}

		internal static Coroutine StartRoutine(MonoBehaviour owner, IEnumerator routine, string name)
		{
			Coroutine r = new Coroutine { owner = owner, routine = routine, name = name, frame = -1 };
			routines.Add(r);
			Advance(r);
			return r;
		}

		internal static void EndRoutine(Coroutine r) { r.done = true; routines.Remove(r); }

		static bool Ready(Coroutine r)
		{
			if (r.done) return false;
			if (r.wait is WaitForSeconds) return Time.time >= r.resumeAt;
			if (r.wait is WWW w) { w.Finish(); return true; }
			if (r.wait is Coroutine nested) return nested.done;
			return r.frame < frame;
		}

		static void Advance(Coroutine r)
		{
			if (!r.routine.MoveNext()) { EndRoutine(r); return; }
			r.wait = r.routine.Current;
			r.frame = frame;
			if (r.wait is WaitForSeconds ws) r.resumeAt = Time.time + ws.seconds;
		}

		/// <summary>Each collider is a box from its object's position and localScale.</summary>
		internal static bool Box(Collider c, out Vector3 min, out Vector3 max)
		{
			Transform t = c.transform;
			Vector3 half = new Vector3(Math.Abs(t.localScale.x), Math.Abs(t.localScale.y), Math.Abs(t.localScale.z)) / 2;
			min = t.position - half; max = t.position + half;
			return Alive(c) && c.enabled;
		}

		internal static List<Collider> Colliders() { return Components().OfType<Collider>().ToList(); }

		static void Contacts()
		{
			List<Collider> all = Colliders();
			HashSet<(Collider, Collider)> now = new HashSet<(Collider, Collider)>();
			for (int i = 0; i < all.Count; i++)
				for (int j = i + 1; j < all.Count; j++)
				{
					Collider a = all[i], b = all[j];
					if (a.gameObject == b.gameObject || !Box(a, out Vector3 amin, out Vector3 amax) || !Box(b, out Vector3 bmin, out Vector3 bmax)) continue;
					if (amin.x > bmax.x || bmin.x > amax.x || amin.y > bmax.y || bmin.y > amax.y || amin.z > bmax.z || bmin.z > amax.z) continue;
					now.Add((a, b));
					if (touching.Contains((a, b))) continue;
					// Only enter calls are made, with no stay or exit calls. No Rigidbody is
					// needed on either object, and disabled scripts are skipped. Unity needs a
					// Rigidbody on one of the pair and sends these messages to disabled scripts
					// too.
					if (a.isTrigger || b.isTrigger) { CallAll(a.gameObject, "OnTriggerEnter", b); CallAll(b.gameObject, "OnTriggerEnter", a); }
					else { CallAll(a.gameObject, "OnCollisionEnter", new Collision(b)); CallAll(b.gameObject, "OnCollisionEnter", new Collision(a)); }
				}
			touching = now;
		}

		static void DestroyNow(Object o)
		{
			if (o is GameObject g) { g.transform.parent = null; Remove(g); }
			else if (o is Component c && !(c is Transform)) { c.gameObject.components.Remove(c); routines.RemoveAll(r => r.owner == c); }
			o.destroyed = true;
		}

		static void Remove(GameObject g)
		{
			foreach (Transform child in g.transform) Remove(child.gameObject);
			scene.Remove(g);
			routines.RemoveAll(r => r.owner.gameObject == g);
			foreach (Component c in g.components) c.destroyed = true;
			g.destroyed = true;
		}

		/// <summary>Clones the object with its children and its components' fields; references among the
		/// original's own objects point at the clone's copies.</summary>
		internal static Object Clone(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<object, object> map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			GameObject copy = CopyTree(source, null, map);
			foreach (KeyValuePair<object, object> pair in map.ToList())
				if (pair.Key is Component from && !(from is Transform)) CopyFields(from, (Component)pair.Value, map);
			if (position.HasValue) copy.transform.position = position.Value;
			if (rotation.HasValue) copy.transform.rotation = rotation.Value;
			foreach (GameObject g in map.Values.OfType<GameObject>()) Awake(g);
			return (Object)map[original];
		}

		static GameObject CopyTree(GameObject g, Transform parent, Dictionary<object, object> map)
		{
			// Copies keep their source's name, while Unity adds "(Clone)" to the name of the
			// cloned root.
			GameObject c = new GameObject(g.name) { tag = g.tag, layer = g.layer, selfActive = g.selfActive };
			map[g] = c; map[g.transform] = c.transform;
			c.transform.parent = parent;
			c.transform.localPosition = g.transform.localPosition;
			c.transform.localScale = g.transform.localScale;
			c.transform.rotation = g.transform.rotation;
			foreach (Component comp in g.components.Where(x => !(x is Transform)))
			{
				Component n = (Component)Activator.CreateInstance(comp.GetType(), true);
				n.gameObject = c;
				c.components.Add(n);
				map[comp] = n;
			}
			foreach (Transform child in g.transform) CopyTree(child.gameObject, c.transform, map);
			return c;
		}

		/// <summary>A script's public fields are copied; an engine component's own fields all are.</summary>
		static void CopyFields(Component from, Component to, Dictionary<object, object> map)
		{
			// Private script fields are not copied, even those Unity would serialize with
			// SerializeField. Public ones are copied even where Unity would not serialize them.
			for (Type t = from.GetType(); t != typeof(MonoBehaviour) && t != typeof(Behaviour) && t != typeof(Component); t = t.BaseType)
			{
				bool engine = t.Assembly == typeof(Host).Assembly;
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (engine || f.IsPublic) f.SetValue(to, Remap(f.GetValue(from), map));
			}
			if (from is Behaviour b) ((Behaviour)to).enabled = b.enabled;
		}

		static object Remap(object value, Dictionary<object, object> map)
		{
			if (value != null && map.TryGetValue(value, out object mapped)) return mapped;
			if (value is Array array)
			{
				Array copy = (Array)array.Clone();
				for (int i = 0; i < copy.Length; i++) copy.SetValue(Remap(copy.GetValue(i), map), i);
				return copy;
			}
			if (value is IList list && value.GetType().IsGenericType)
			{
				IList copy = (IList)Activator.CreateInstance(value.GetType());
				foreach (object item in list) copy.Add(Remap(item, map));
				return copy;
			}
			return value;
		}
	}
}
