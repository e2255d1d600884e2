// Stand-in for the Unity engine's object model (UnityEngine): Object, GameObject, Component,
// Behaviour, MonoBehaviour and Transform, with Unity's null rules, messages, Invoke and coroutines.
// The lifecycle, Instantiate and Destroy themselves are run by Host.
using System;
using System.Collections;
using System.Collections.Generic;

namespace UnityEngine
{
	public class Object
	{
		internal bool destroyed;
		string _name = "";
		public virtual string name { get { return _name; } set { _name = value; } }

		// A destroyed object compares equal to null and tests false, as in Unity.
		public static bool operator ==(Object a, Object b)
		{
			bool aNull = (object)a == null || a.destroyed, bNull = (object)b == null || b.destroyed;
			return aNull || bNull ? aNull && bNull : ReferenceEquals(a, b);
		}
		public static bool operator !=(Object a, Object b) { return !(a == b); }
		public static implicit operator bool(Object o) { return o != null; }
		/// <summary>
		/// Unlike Unity, whose Equals also treats a destroyed object as equal to null, this
		/// compares references only, so a destroyed object's Equals(null) is false.
		/// </summary>
		public override bool Equals(object o) { return ReferenceEquals(this, o); }
		public override int GetHashCode() { return base.GetHashCode(); }
		/// <summary>
		/// Unity's ToString adds the type in parentheses after the name; this stub returns the name
		/// alone.
		/// </summary>
		public override string ToString() { return name; }

		public static Object Instantiate(Object original) { return Host.Clone(original, null, Quaternion.identity); }
		public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) { return Host.Clone(original, position, rotation); }
		public static void Destroy(Object obj) { Destroy(obj, 0); }
		public static void Destroy(Object obj, float t) { if (obj != null) Host.destroyQueue.Add(new KeyValuePair<Object, float>(obj, Time.time + t)); }
		public static void DontDestroyOnLoad(Object obj)
		{
			// Unity applies DontDestroyOnLoad only to root objects and warns otherwise; this stub
			// marks the root of whatever object is passed.
			GameObject go = obj as GameObject ?? ((Component)obj).gameObject;
			go.transform.root.gameObject.keep = true;
		}
	}

	public sealed class GameObject : Object
	{
		internal readonly List<Component> components = new List<Component>();
		internal bool keep;
		bool _active = true;
		public string tag = "Untagged";
		public Transform transform { get; private set; }

		public GameObject() : this("New Game Object") { }
		public GameObject(string name)
		{
			this.name = name;
			transform = new Transform();
			components.Add(transform);
			transform.go = this;
			Host.objects.Add(this);
		}

		public bool activeSelf { get { return _active; } }
		public bool activeInHierarchy { get { return _active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); } }

		public void SetActive(bool value)
		{
			if (_active == value) return;
			bool was = activeInHierarchy;
			_active = value;
			Host.Changed(this, was);
		}
		public void SetActiveRecursively(bool value)
		{
			foreach (Transform child in transform.children.ToArray())
				child.gameObject.SetActiveRecursively(value);
			SetActive(value);
		}

		public T GetComponent<T>() where T : class
		{
			foreach (Component c in components)
				if (c is T t && !c.destroyed) return t;
			return null;
		}
		/// <summary>
		/// Unlike Unity, which by default skips components on inactive GameObjects, this searches
		/// every child whether active or not.
		/// </summary>
		public T GetComponentInChildren<T>() where T : class
		{
			T t = GetComponent<T>();
			foreach (Transform child in transform.children)
				if (t == null) t = child.gameObject.GetComponentInChildren<T>();
			return t;
		}
		public T AddComponent<T>() where T : Component, new()
		{
			T c = new T();
			Host.Attach(this, c);
			if (activeInHierarchy && c is Behaviour b) Host.Enter(b);
			return c;
		}

		public ParticleEmitter particleEmitter { get { return GetComponent<ParticleEmitter>(); } }

		public void SendMessage(string methodName) { SendMessage(methodName, null, SendMessageOptions.RequireReceiver); }
		public void SendMessage(string methodName, SendMessageOptions options) { SendMessage(methodName, null, options); }
		/// <summary>
		/// Unity sends no message to an inactive GameObject; this stub calls every MonoBehaviour on
		/// the object whatever its activity.
		/// </summary>
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver)
		{
			bool received = false;
			foreach (Component c in components.ToArray())
				if (c is MonoBehaviour && !c.destroyed)
					received |= Host.Call(c, methodName, value);
			if (!received && options == SendMessageOptions.RequireReceiver)
				Debug.LogError("SendMessage " + methodName + " has no receiver on " + name);
		}

		/// <summary>
		/// A tag that is not defined gives null in this stub, unlike Unity, which throws.
		/// </summary>
		public static GameObject FindWithTag(string tag)
		{
			foreach (GameObject g in Host.objects)
				if (g.tag == tag && g.activeInHierarchy) return g;
			return null;
		}
	}

	public class Component : Object
	{
		internal GameObject go;
		public GameObject gameObject { get { return go; } }
		public Transform transform { get { return go.transform; } }
		public string tag { get { return go.tag; } set { go.tag = value; } }
		public override string name { get { return go.name; } set { go.name = value; } }
		public T GetComponent<T>() where T : class { return go.GetComponent<T>(); }
		public T GetComponentInChildren<T>() where T : class { return go.GetComponentInChildren<T>(); }
		public void SendMessage(string methodName) { go.SendMessage(methodName); }
		public void SendMessage(string methodName, SendMessageOptions options) { go.SendMessage(methodName, options); }
		public void SendMessage(string methodName, object value, SendMessageOptions options = SendMessageOptions.RequireReceiver) { go.SendMessage(methodName, value, options); }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Animation animation { get { return GetComponent<Animation>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }
	}

	public class Behaviour : Component
	{
		internal bool _enabled = true, awoken, started;
		public bool enabled
		{
			get { return _enabled; }
			set
			{
				if (_enabled == value) return;
				_enabled = value;
				if (awoken && go.activeInHierarchy && !Host.building) Host.Call(this, value ? "OnEnable" : "OnDisable", null);
			}
		}
	}

	public class MonoBehaviour : Behaviour
	{
		internal readonly List<Routine> routines = new List<Routine>();

		public static void print(object message) { Debug.Log(message); }

		public void Invoke(string methodName, float time) { InvokeRepeating(methodName, time, 0); }
		public void InvokeRepeating(string methodName, float time, float repeatRate)
		{
			Host.invokes.Add(new Invocation { owner = this, method = methodName, time = Time.time + time, repeat = repeatRate });
		}
		public void CancelInvoke() { CancelInvoke(null); }
		public void CancelInvoke(string methodName)
		{
			foreach (Invocation i in Host.invokes)
				if (i.owner == this && (methodName == null || i.method == methodName)) i.dead = true;
		}

		/// <summary>
		/// Both overloads return nothing, unlike Unity's, which return a Coroutine that a caller
		/// can yield on or stop.
		/// </summary>
		public void StartCoroutine(string methodName)
		{
			StartCoroutine((IEnumerator)Host.Method(GetType(), methodName).Invoke(this, null));
		}
		// Runs to the first yield at once, then on later frames: null waits a frame,
		// WaitForSeconds waits on scaled time, AsyncOperation waits until it is done.
		public void StartCoroutine(IEnumerator routine)
		{
			Routine r = new Routine { owner = this, body = routine };
			routines.Add(r);
			Host.routines.Add(r);
			r.Step();
		}
	}

	internal class Routine
	{
		internal MonoBehaviour owner;
		internal IEnumerator body;
		internal bool dead;
		internal int frame;
		internal float wake;
		internal AsyncOperation op;

		internal bool Ready { get { return !dead && frame < Host.frame && Time.time >= wake && (op == null || op.isDone); } }
		internal void Step()
		{
			frame = Host.frame;
			op = null;
			wake = 0;
			bool more;
			try { more = body.MoveNext(); }
			catch (Exception e) { Debug.LogError(e); more = false; }
			if (!more) { dead = true; return; }
			object y = body.Current;
			if (y is WaitForSeconds w) wake = Time.time + w.seconds;
			op = y as AsyncOperation;
		}
	}

	internal class Invocation
	{
		internal MonoBehaviour owner;
		internal string method;
		internal float time, repeat;
		internal bool dead;
	}

	public class WaitForSeconds
	{
		internal float seconds;
		public WaitForSeconds(float seconds) { this.seconds = seconds; }
	}

	public class Transform : Component
	{
		Transform _parent;
		internal readonly List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;
		public Vector3 localScale = Vector3.one;

		// Setting the parent keeps the world position and rotation.
		public Transform parent
		{
			get { return _parent; }
			// Only world position and rotation are kept; Unity also keeps the world scale by
			// changing localScale, which this stub leaves as it was.
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				bool was = go.activeInHierarchy;
				if (_parent != null) _parent.children.Remove(this);
				_parent = value;
				if (value != null) value.children.Add(this);
				position = p;
				rotation = r;
				Host.Changed(go, was);
			}
		}
		public Transform root { get { return _parent == null ? this : _parent.root; } }
		public int childCount { get { return children.Count; } }
		public Transform GetChild(int index) { return children[index]; }

		public Vector3 position
		{
			get { return _parent == null ? localPosition : _parent.TransformPoint(localPosition); }
			set { localPosition = _parent == null ? value : _parent.InverseTransformPoint(value); }
		}
		public Quaternion rotation
		{
			get { return _parent == null ? localRotation : _parent.rotation * localRotation; }
			set { localRotation = _parent == null ? value : Quaternion.Inverse(_parent.rotation) * value; }
		}
		public Vector3 eulerAngles { get { return rotation.eulerAngles; } set { rotation = Quaternion.Euler(value); } }
		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } set { localRotation = Quaternion.Euler(value); } }
		public Vector3 lossyScale { get { return _parent == null ? localScale : Vector3.Scale(_parent.lossyScale, localScale); } }
		public Vector3 up { get { return rotation * Vector3.up; } }
		public Vector3 forward { get { return rotation * Vector3.forward; } }

		public Vector3 TransformPoint(Vector3 p) { return position + rotation * Vector3.Scale(lossyScale, p); }
		public Vector3 InverseTransformPoint(Vector3 p)
		{
			Vector3 l = Quaternion.Inverse(rotation) * (p - position), s = lossyScale;
			return new Vector3(s.x == 0 ? 0 : l.x / s.x, s.y == 0 ? 0 : l.y / s.y, s.z == 0 ? 0 : l.z / s.z);
		}
		public void Translate(Vector3 translation) { position += rotation * translation; }
		public void Rotate(Vector3 eulers) { localRotation = localRotation * Quaternion.Euler(eulers); }
		public void LookAt(Transform target) { LookAt(target.position); }
		public void LookAt(Vector3 point)
		{
			if (point - position != Vector3.zero) rotation = Quaternion.LookRotation(point - position);
		}
	}
}
