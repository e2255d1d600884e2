// Stand-in for the Unity engine's player loop (UnityEngine): what the engine does between the
// scripts. Host is the small host-side API for example/ and tests/ only: register scene builders,
// load a scene, step frames, hold keys, name the PlayerPrefs file, reset the world.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;
using System.Runtime.CompilerServices;

[assembly: InternalsVisibleTo("Tests")]

namespace UnityEngine
{
	public static class Host
	{
		public const float frameTime = 0.02f;
		public static int scene = -1;
		public static int errors;
		public static bool quit;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<Behaviour> behaviours = new List<Behaviour>();
		internal static readonly List<Collider> colliders = new List<Collider>();
		internal static readonly List<Routine> routines = new List<Routine>();
		internal static readonly List<Invocation> invokes = new List<Invocation>();
		internal static readonly List<KeyValuePair<Object, float>> destroyQueue = new List<KeyValuePair<Object, float>>();
		internal static readonly HashSet<KeyCode> keys = new HashSet<KeyCode>(), keysUp = new HashSet<KeyCode>();
		internal static bool building;
		internal static int frame;
		static readonly Dictionary<int, Action> builders = new Dictionary<int, Action>();
		static HashSet<(Collider, Collider)> touching = new HashSet<(Collider, Collider)>();
		static AsyncOperation loading;
		static int loadingScene;

		public static void Register(int index, Action builder) { builders[index] = builder; }
		public static void Prefs(string file) { PlayerPrefs.Use(file); }

		// Destroys every root object not kept by DontDestroyOnLoad, then builds the scene;
		// its objects wake once the whole scene stands, as in a scene file.
		public static void Load(int index)
		{
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null && !g.keep) DestroyNow(g);
			scene = index;
			int first = objects.Count;
			building = true;
			try { builders[index](); }
			finally { building = false; }
			foreach (GameObject g in objects.Skip(first).ToArray())
				if (g.transform.parent == null && g.activeInHierarchy) Switch(g, true);
		}

		internal static AsyncOperation LoadAsync(int index)
		{
			loadingScene = index;
			return loading = new AsyncOperation();
		}

		public static void Key(KeyCode key, bool down)
		{
			if (down) keys.Add(key);
			else if (keys.Remove(key)) keysUp.Add(key);
		}

		public static void Run(float seconds)
		{
			// Every frame lasts exactly frameTime, so Run(1) steps 50 frames; in Unity, frame
			// lengths vary.
			for (float t = 0; t < seconds - 1e-4f; t += frameTime) Step();
		}

		// One frame: Start, FixedUpdate and triggers, the host's input, Update, invokes, coroutines,
		// scene loading, then the objects destroyed in the frame go.
		public static void Step(Action input = null)
		{
			frame++;
			Time.unscaledDeltaTime = frameTime;
			Time.deltaTime = frameTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Each(null);
			if (Time.timeScale > 0)
			{
				// FixedUpdate runs once per frame with Time.deltaTime at the frame's value, and
				// not at all while timeScale is 0. Unity runs it on its own fixed step, zero or
				// more times a frame, with deltaTime set to fixedDeltaTime.
				Each("FixedUpdate");
				Triggers();
			}
			if (input != null) input();
			Each("Update");
			foreach (Invocation i in invokes.ToArray())
			{
				if (i.dead || Time.time < i.time) continue;
				if (i.owner == null) { i.dead = true; continue; }
				if (i.repeat > 0) i.time += i.repeat; else i.dead = true;
				Call(i.owner, i.method, null);
			}
			invokes.RemoveAll(i => i.dead);
			foreach (Routine r in routines.ToArray())
				if (r.Ready) r.Step();
			routines.RemoveAll(r => r.dead);
			// Progress climbs by 0.3 each frame and the scene loads once it reaches 0.9, rather
			// than at the pace of Unity's real loading.
			if (loading != null && (loading.progress += 0.3f) >= 0.9f)
			{
				AsyncOperation op = loading;
				loading = null;
				Load(loadingScene);
				op.progress = 1;
				op.isDone = true;
			}
			foreach (var d in destroyQueue.ToArray())
				if (d.Value <= Time.time)
				{
					destroyQueue.Remove(d);
					if (d.Key is GameObject g) DestroyNow(g);
					else if (d.Key is Component c) DestroyNow(c);
					else d.Key.destroyed = true;
				}
			keysUp.Clear();
		}

		static void Each(string message)
		{
			foreach (Behaviour b in behaviours.ToArray())
			{
				if (b.destroyed || !b._enabled || !b.awoken || !b.go.activeInHierarchy) continue;
				if (!b.started)
				{
					b.started = true;
					Call(b, "Start", null);
				}
				if (message != null && b._enabled && b.go.activeInHierarchy) Call(b, message, null);
			}
		}

		// Boxes from center, size and scale, axis-aligned; one of a pair must be a trigger.
		static void Triggers()
		{
			var now = new HashSet<(Collider, Collider)>();
			var live = colliders.Where(c => c.enabled && !c.destroyed && c.go.activeInHierarchy).ToArray();
			var boxes = live.Select(Box).ToArray();
			for (int i = 0; i < live.Length; i++)
				for (int j = i + 1; j < live.Length; j++)
				{
					if (!live[i].isTrigger && !live[j].isTrigger) continue;
					Vector3 a = boxes[i].Item1 - boxes[j].Item1, s = boxes[i].Item2 + boxes[j].Item2;
					// Rotation is ignored and no rigidbody is required. Only OnTriggerEnter is
					// sent, never the OnTriggerStay or OnTriggerExit that Unity sends.
					if (Math.Abs(a.x) * 2 > s.x || Math.Abs(a.y) * 2 > s.y || Math.Abs(a.z) * 2 > s.z) continue;
					now.Add((live[i], live[j]));
					if (touching.Contains((live[i], live[j]))) continue;
					if (live[i].go.activeInHierarchy && live[j].go.activeInHierarchy)
						live[i].go.SendMessage("OnTriggerEnter", live[j], SendMessageOptions.DontRequireReceiver);
					if (live[i].go.activeInHierarchy && live[j].go.activeInHierarchy)
						live[j].go.SendMessage("OnTriggerEnter", live[i], SendMessageOptions.DontRequireReceiver);
				}
			touching = now;
		}
		static (Vector3, Vector3) Box(Collider c)
		{
			BoxCollider b = c as BoxCollider;
			Vector3 s = c.transform.lossyScale;
			Vector3 size = Vector3.Scale(s, b != null ? b.size : Vector3.one);
			return (c.transform.position + Vector3.Scale(s, b != null ? b.center : Vector3.zero),
				new Vector3(Math.Abs(size.x), Math.Abs(size.y), Math.Abs(size.z)));
		}

		static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		internal static MethodInfo Method(Type type, string name)
		{
			MethodInfo m;
			if (methods.TryGetValue((type, name), out m)) return m;
			for (Type t = type; m == null && t != null && t != typeof(Component); t = t.BaseType)
				m = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.FirstOrDefault(x => x.Name == name && x.GetParameters().Length <= 1);
			return methods[(type, name)] = m;
		}

		// Calls a script's method by name; a value given to a method without parameters is dropped.
		// An exception is logged and the frame goes on, as in Unity.
		internal static bool Call(Component c, string name, object value)
		{
			MethodInfo m = Method(c.GetType(), name);
			if (m == null) return false;
			try { m.Invoke(c, m.GetParameters().Length == 0 ? null : new[] { value }); }
			catch (TargetInvocationException e) { Debug.LogError(e.InnerException); }
			catch (ArgumentException e) { Debug.LogError(name + ": " + e.Message); }
			return true;
		}

		internal static void Attach(GameObject g, Component c)
		{
			c.go = g;
			g.components.Add(c);
			if (c is Behaviour b) behaviours.Add(b);
			if (c is Collider k) colliders.Add(k);
		}

		internal static void Enter(Behaviour b)
		{
			if (building) return;
			if (!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
			if (b._enabled && !b.destroyed && b.go.activeInHierarchy) Call(b, "OnEnable", null);
		}

		// The object became active or inactive in the hierarchy: Awake and OnEnable, or OnDisable
		// and the end of its coroutines, down its active children.
		internal static void Changed(GameObject g, bool was)
		{
			if (was != g.activeInHierarchy && !building) Switch(g, !was);
		}
		static void Switch(GameObject g, bool on)
		{
			foreach (Component c in g.components.ToArray())
			{
				if (!(c is Behaviour b) || b.destroyed) continue;
				if (on) Enter(b);
				else
				{
					if (b.awoken && b._enabled) Call(b, "OnDisable", null);
					if (b is MonoBehaviour mb) Stop(mb);
				}
			}
			foreach (Transform child in g.transform.children.ToArray())
				if (child.gameObject.activeSelf) Switch(child.gameObject, on);
		}
		static void Stop(MonoBehaviour mb)
		{
			foreach (Routine r in mb.routines) r.dead = true;
			mb.routines.Clear();
		}

		static void DestroyNow(GameObject g)
		{
			if (g.destroyed) return;
			if (g.activeInHierarchy) Switch(g, false);
			Drop(g);
			if (g.transform.parent != null) g.transform.parent.children.Remove(g.transform);
		}
		static void Drop(GameObject g)
		{
			foreach (Transform child in g.transform.children.ToArray()) Drop(child.gameObject);
			foreach (Component c in g.components.ToArray()) DestroyNow(c, false);
			g.destroyed = true;
			objects.Remove(g);
		}
		static void DestroyNow(Component c, bool disable = true)
		{
			if (c.destroyed) return;
			if (c is Behaviour b)
			{
				if (disable && b.awoken && b._enabled && b.go.activeInHierarchy) Call(b, "OnDisable", null);
				if (b.awoken) Call(b, "OnDestroy", null);
				if (b is MonoBehaviour mb) Stop(mb);
				behaviours.Remove(b);
			}
			if (c is Collider k) colliders.Remove(k);
			c.destroyed = true;
			if (!(c is Transform)) c.go.components.Remove(c);
		}

		// Instantiate: a deep copy of the whole hierarchy. Scripts keep their public fields, engine
		// parts all theirs; references into the copied hierarchy point at the copies.
		internal static Object Clone(Object original, Vector3? position, Quaternion rotation)
		{
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			var map = new Dictionary<object, object>(ReferenceEqualityComparer.Instance);
			bool wasBuilding = building;
			building = true;
			GameObject copy = CopyTree(source, map);
			foreach (var pair in map.ToArray())
				if (pair.Key is Component c && !(c is Transform))
					CopyFields(c, pair.Value, c.GetType(), map);
			building = wasBuilding;
			copy.name = source.name + "(Clone)";
			if (position.HasValue)
			{
				copy.transform.localPosition = position.Value;
				copy.transform.localRotation = rotation;
			}
			if (copy.activeSelf && !building) Switch(copy, true);
			return (Object)map[original];
		}
		static GameObject CopyTree(GameObject source, Dictionary<object, object> map)
		{
			GameObject copy = new GameObject(source.name);
			copy.tag = source.tag;
			copy.SetActive(source.activeSelf);
			Transform s = source.transform, t = copy.transform;
			t.localPosition = s.localPosition;
			t.localRotation = s.localRotation;
			t.localScale = s.localScale;
			map[source] = copy;
			map[s] = t;
			foreach (Component c in source.components)
			{
				if (c is Transform) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				if (c is Behaviour b) ((Behaviour)n)._enabled = b._enabled;
				Attach(copy, n);
				map[c] = n;
			}
			foreach (Transform child in s.children)
			{
				GameObject cc = CopyTree(child.gameObject, map);
				cc.transform.parent = t;
				cc.transform.localPosition = child.localPosition;
				cc.transform.localRotation = child.localRotation;
			}
			return copy;
		}
		static void CopyFields(object from, object to, Type type, Dictionary<object, object> map)
		{
			for (Type t = type; t != null && t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
					if (!f.IsNotSerialized && (f.IsPublic || t.Assembly == typeof(Host).Assembly))
						f.SetValue(to, CopyValue(f.GetValue(from), map));
		}
		static object CopyValue(object v, Dictionary<object, object> map)
		{
			if (v == null) return null;
			object mapped;
			if (v is Object) return map.TryGetValue(v, out mapped) ? mapped : v;
			if (v is Array a)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map), i);
				return n;
			}
			Type t = v.GetType();
			if (t.IsClass && t.IsSerializable && !(v is string) && !(v is Delegate))
			{
				object n = Activator.CreateInstance(t, true);
				CopyFields(v, n, t, map);
				return n;
			}
			// Any other value is shared as it is: a public Dictionary, for one, ends up as the
			// same object in the original and the copy, where Unity gives the copy its field's own
			// initial value.
			return v;
		}

		public static void Reset()
		{
			foreach (GameObject g in objects.ToArray())
				if (g.transform.parent == null) DestroyNow(g);
			objects.Clear();
			behaviours.Clear();
			colliders.Clear();
			routines.Clear();
			invokes.Clear();
			destroyQueue.Clear();
			keys.Clear();
			keysUp.Clear();
			touching.Clear();
			loading = null;
			scene = -1;
			errors = 0;
			quit = false;
			Time.time = 0;
			Time.timeScale = 1;
			PlayerPrefs.Use(null);
		}
	}
}
