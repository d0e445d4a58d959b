// Stand-in for the Unity engine (namespace UnityEngine): a plain world of objects, scripts, time,
// input, box physics and saved data that lets the game's scripts run, with no drawing. The host
// registers its scenes in Engine.scenes and runs the frames with Engine.Frame.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		internal static List<GameObject> objects = new List<GameObject>();
		internal static bool loading;
		static HashSet<Tuple<BoxCollider, BoxCollider>> contacts = new HashSet<Tuple<BoxCollider, BoxCollider>>();
		static Dictionary<string, MethodInfo> methods = new Dictionary<string, MethodInfo>();

		// A new world: no objects, time running, no input, empty saved data.
		public static void Reset()
		{
			foreach(GameObject go in objects.ToArray())
			{
				go.destroyed = true;
				foreach(Component c in go.components) c.destroyed = true;
			}
			objects.Clear();
			contacts.Clear();
			Time.timeScale = 1f;
			Time.time = 0f;
			Input.touches = new Touch[0];
			Input.acceleration = Vector3.zero;
			Input.keyUp = KeyCode.None;
			PlayerPrefs.Clear();
			Application.loadedLevelName = string.Empty;
		}

		// One frame of 0.02 s (scaled): Start, FixedUpdate and physics, Update, coroutines and
		// invokes, LateUpdate.
		public static void Frame()
		{
			// Every frame here lasts exactly fixedDeltaTime of scaled time, 0.02 s at timeScale 1.
			// Unity's deltaTime follows the real frame time.
			Time.deltaTime = Time.fixedDeltaTime * Time.timeScale;
			Time.time += Time.deltaTime;
			Time.frameCount++;
			foreach(MonoBehaviour b in Live(false))
			{
				if(!b.started && b.enabled && Alive(b))
				{
					b.started = true;
					Call(b, "Start", null);
				}
			}
			// Here one FixedUpdate and one physics step of the full fixedDeltaTime run every frame
			// while timeScale is above 0. Unity runs a fixed step per fixedDeltaTime of scaled
			// time, so fewer than one a frame when timeScale is below 1.
			if(Time.timeScale > 0f)
			{
				Each("FixedUpdate");
				Physics();
			}
			Each("Update");
			foreach(MonoBehaviour b in Live(false)) b.Tick();
			Each("LateUpdate");
		}

		static List<MonoBehaviour> Live(bool started)
		{
			return objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<MonoBehaviour>())
				.Where(b => b.awoken && (!started || b.started && b.enabled)).ToList();
		}

		static bool Alive(Component c)
		{
			return !c.destroyed && c.gameObject.activeInHierarchy;
		}

		static void Each(string method)
		{
			foreach(MonoBehaviour b in Live(true))
			{
				if(Alive(b)) Call(b, method, null);
			}
		}

		internal static object Call(MonoBehaviour b, string method, object arg)
		{
			string key = b.GetType().FullName + "." + method;
			MethodInfo m;
			if(!methods.TryGetValue(key, out m))
			{
				m = b.GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
				methods[key] = m;
			}
			if(m == null) return null;
			try
			{
				return m.Invoke(b, m.GetParameters().Length == 0 ? null : new object[] { arg });
			}
			catch(TargetInvocationException e)
			{
				// As in the engine, an exception in a script is logged and the frame goes on.
				Console.WriteLine("Exception in " + b.GetType().Name + "." + method + ": " + e.InnerException);
				return null;
			}
		}

		internal static void Enable(MonoBehaviour b)
		{
			if(!b.awoken)
			{
				b.awoken = true;
				Call(b, "Awake", null);
			}
			if(!b.live && b.enabled && Alive(b))
			{
				b.live = true;
				Call(b, "OnEnable", null);
			}
		}

		internal static void Disable(MonoBehaviour b)
		{
			b.StopAll();
			if(b.live)
			{
				b.live = false;
				Call(b, "OnDisable", null);
			}
		}

		internal static void Load(string level)
		{
			foreach(GameObject go in objects.Where(o => o.transform.parent == null && !o.kept).ToList()) Object.Destroy(go);
			contacts.Clear();
			Application.loadedLevelName = level;
			int first = objects.Count;
			loading = true;
			try
			{
				scenes[level]();
			}
			finally
			{
				loading = false;
			}
			foreach(GameObject go in objects.Skip(first).ToList())
			{
				if(go.activeInHierarchy) go.Wake();
			}
		}

		// Each fixed step moves the bodies, then sends the contacts that start or end.
		static void Physics()
		{
			float dt = Time.fixedDeltaTime;
			HashSet<Tuple<BoxCollider, BoxCollider>> now = new HashSet<Tuple<BoxCollider, BoxCollider>>();
			List<BoxCollider> colliders = objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<BoxCollider>()).ToList();
			foreach(Rigidbody body in objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<Rigidbody>()).ToList())
			{
				bool freezeY = (body.constraints & RigidbodyConstraints.FreezePositionY) != 0;
				Vector3 v = body.velocity + body.force * dt;
				body.force = Vector3.zero;
				if(body.useGravity && !freezeY) v.y -= 9.81f * dt;
				if(freezeY) v.y = 0f;
				body.velocity = v;
				// Bodies pass through solid colliders here: contacts are only reported, never
				// resolved. Unity's physics stops the bodies or pushes them apart.
				body.transform.position += v * dt;
				foreach(BoxCollider mine in body.gameObject.components.OfType<BoxCollider>())
				{
					foreach(BoxCollider other in colliders)
					{
						if(other.gameObject != body.gameObject && mine.Overlaps(other)) now.Add(Tuple.Create(mine, other));
					}
				}
			}
			foreach(Tuple<BoxCollider, BoxCollider> pair in now.Where(p => !contacts.Contains(p)).ToList())
			{
				Contact(pair, "Enter");
			}
			foreach(Tuple<BoxCollider, BoxCollider> pair in contacts.Where(p => !now.Contains(p)).ToList())
			{
				// Only solid contacts send an exit here; leaving a trigger sends nothing, while
				// Unity sends OnTriggerExit.
				if(!pair.Item1.isTrigger && !pair.Item2.isTrigger) Contact(pair, "Exit");
			}
			contacts = now;
		}

		static void Contact(Tuple<BoxCollider, BoxCollider> pair, string phase)
		{
			bool trigger = pair.Item1.isTrigger || pair.Item2.isTrigger;
			if(trigger)
			{
				pair.Item1.gameObject.SendMessage("OnTriggerEnter", pair.Item2);
				pair.Item2.gameObject.SendMessage("OnTriggerEnter", pair.Item1);
			}
			else
			{
				pair.Item1.gameObject.SendMessage("OnCollision" + phase, new Collision { transform = pair.Item2.transform });
				pair.Item2.gameObject.SendMessage("OnCollision" + phase, new Collision { transform = pair.Item1.transform });
			}
		}
	}

	public class Object
	{
		internal bool destroyed;
		string objectName;

		public virtual string name { get { return objectName; } set { objectName = value; } }

		public static bool operator ==(Object a, Object b)
		{
			bool aNull = ReferenceEquals(a, null) || a.destroyed;
			bool bNull = ReferenceEquals(b, null) || b.destroyed;
			if(aNull || bNull) return aNull && bNull;
			return ReferenceEquals(a, b);
		}

		public static bool operator !=(Object a, Object b)
		{
			return !(a == b);
		}

		public static implicit operator bool(Object o)
		{
			return o != null;
		}

		public override bool Equals(object o)
		{
			return o is Object && this == (Object)o;
		}

		public override int GetHashCode()
		{
			return base.GetHashCode();
		}

		/// <summary>
		/// Only a GameObject is destroyed here, and at once; a component passed in stays. Unity
		/// removes a component too, and destroys either kind at the end of the frame.
		/// </summary>
		public static void Destroy(Object o)
		{
			GameObject go = o as GameObject;
			if(go == null) return;
			go.SetActive(false);
			foreach(GameObject part in go.Tree())
			{
				foreach(MonoBehaviour b in part.components.OfType<MonoBehaviour>())
				{
					if(b.awoken) Engine.Call(b, "OnDestroy", null);
				}
				foreach(Component c in part.components) c.destroyed = true;
				part.destroyed = true;
				Engine.objects.Remove(part);
			}
			Transform parent = go.transform.parent;
			if(!ReferenceEquals(parent, null)) parent.children.Remove(go.transform);
		}

		/// <summary>
		/// A component passed here throws on the cast. Unity keeps that component's GameObject.
		/// </summary>
		public static void DontDestroyOnLoad(Object o)
		{
			((GameObject)o).kept = true;
		}

		public static T[] FindObjectsOfType<T>() where T : Component
		{
			return Engine.objects.Where(o => o.activeInHierarchy).SelectMany(o => o.components.OfType<T>()).ToArray();
		}
	}

	public class GameObject : Object
	{
		/// <summary>
		/// Any tag string is accepted here. Unity throws when a tag the project does not define is
		/// set or searched for.
		/// </summary>
		public string tag = "Untagged";
		public Transform transform;
		internal List<Component> components = new List<Component>();
		internal bool kept;
		bool active = true;

		public GameObject(string name)
		{
			this.name = name;
			transform = Attach(new Transform());
			Engine.objects.Add(this);
		}

		public bool activeSelf { get { return active; } }

		public bool activeInHierarchy
		{
			get { return !destroyed && active && (transform.parent == null || transform.parent.gameObject.activeInHierarchy); }
		}

		internal IEnumerable<GameObject> Tree()
		{
			yield return this;
			foreach(Transform child in transform.children.ToList())
			{
				foreach(GameObject go in child.gameObject.Tree()) yield return go;
			}
		}

		internal void Wake()
		{
			foreach(GameObject go in Tree().Where(g => g.activeInHierarchy).ToList())
			{
				foreach(MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Engine.Enable(b);
			}
		}

		public void SetActive(bool value)
		{
			if(active == value) return;
			List<GameObject> wasActive = Tree().Where(g => g.activeInHierarchy).ToList();
			active = value;
			if(Engine.loading) return;
			if(value) Wake();
			else
			{
				foreach(GameObject go in wasActive)
				{
					foreach(MonoBehaviour b in go.components.OfType<MonoBehaviour>().ToList()) Engine.Disable(b);
				}
			}
		}

		T Attach<T>(T component) where T : Component
		{
			component.gameObject = this;
			components.Add(component);
			return component;
		}

		public T AddComponent<T>() where T : Component, new()
		{
			T component = Attach(new T());
			MonoBehaviour b = component as MonoBehaviour;
			if(b != null && !Engine.loading && activeInHierarchy) Engine.Enable(b);
			return component;
		}

		public T GetComponent<T>() where T : Component
		{
			return components.OfType<T>().FirstOrDefault();
		}

		/// <summary>
		/// A method that no script has is skipped silently here. Unity's SendMessage logs an error
		/// when no receiver is found.
		/// </summary>
		public void SendMessage(string method, object value)
		{
			foreach(MonoBehaviour b in components.OfType<MonoBehaviour>().ToList())
			{
				if(!b.destroyed) Engine.Call(b, method, value);
			}
		}

		public static GameObject Find(string name)
		{
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.name == name);
		}

		public static GameObject FindGameObjectWithTag(string tag)
		{
			return Engine.objects.FirstOrDefault(o => o.activeInHierarchy && o.tag == tag);
		}
	}

	public class Component : Object
	{
		public GameObject gameObject;

		public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
		public Transform transform { get { return gameObject.transform; } }
		public string tag { get { return gameObject.tag; } }
		public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
		public AudioSource audio { get { return GetComponent<AudioSource>(); } }
		public Renderer renderer { get { return GetComponent<Renderer>(); } }

		public T GetComponent<T>() where T : Component
		{
			return gameObject.GetComponent<T>();
		}
	}

	public class Behaviour : Component
	{
		/// <summary>
		/// Setting enabled calls neither OnEnable nor OnDisable here, unlike Unity; the frame loop
		/// only reads the flag.
		/// </summary>
		public bool enabled = true;
	}

	public class Coroutine
	{
		internal string name;
		internal IEnumerator routine;
		internal float resumeAt, rate;
		internal int frame;
	}

	public class MonoBehaviour : Behaviour
	{
		internal bool awoken, live, started;
		List<Coroutine> coroutines = new List<Coroutine>();
		List<Coroutine> invokes = new List<Coroutine>();

		public void StartCoroutine(string method)
		{
			Run(new Coroutine { name = method, routine = (IEnumerator)Engine.Call(this, method, null) });
		}

		public void StartCoroutine(IEnumerator routine)
		{
			Run(new Coroutine { routine = routine });
		}

		public void StopCoroutine(string method)
		{
			coroutines.RemoveAll(c => c.name == method);
		}

		public void StopAllCoroutines()
		{
			coroutines.Clear();
		}

		public void InvokeRepeating(string method, float delay, float rate)
		{
			invokes.Add(new Coroutine { name = method, resumeAt = Time.time + delay, rate = rate });
		}

		public void CancelInvoke(string method)
		{
			invokes.RemoveAll(c => c.name == method);
		}

		internal void StopAll()
		{
			coroutines.Clear();
			invokes.Clear();
		}

		void Run(Coroutine c)
		{
			coroutines.Add(c);
			Step(c);
		}

		// Runs a coroutine to its next yield: null waits a frame, WaitForSeconds scaled time.
		void Step(Coroutine c)
		{
			if(!c.routine.MoveNext())
			{
				coroutines.Remove(c);
				return;
			}
			// Any yield other than WaitForSeconds waits one frame here. Unity waits for a yielded
			// coroutine to finish.
			WaitForSeconds wait = c.routine.Current as WaitForSeconds;
			c.resumeAt = wait == null ? 0f : Time.time + wait.seconds;
			c.frame = Time.frameCount;
		}

		internal void Tick()
		{
			foreach(Coroutine c in coroutines.ToList())
			{
				if(coroutines.Contains(c) && c.frame < Time.frameCount && Time.time >= c.resumeAt - 0.0001f && !destroyed) Step(c);
			}
			foreach(Coroutine c in invokes.ToList())
			{
				while(invokes.Contains(c) && Time.time >= c.resumeAt - 0.0001f && !destroyed)
				{
					c.resumeAt += c.rate;
					Engine.Call(this, c.name, null);
				}
			}
		}
	}

	public class WaitForSeconds
	{
		internal float seconds;

		public WaitForSeconds(float seconds)
		{
			this.seconds = seconds;
		}
	}

	public class Transform : Component
	{
		Transform parentTransform;
		internal List<Transform> children = new List<Transform>();
		public Vector3 localPosition;
		public Quaternion localRotation = Quaternion.identity;

		public Transform parent
		{
			get { return parentTransform; }
			set
			{
				Vector3 p = position;
				Quaternion r = rotation;
				if(!ReferenceEquals(parentTransform, null)) parentTransform.children.Remove(this);
				parentTransform = value;
				if(!ReferenceEquals(value, null)) value.children.Add(this);
				position = p;
				rotation = r;
			}
		}

		public Vector3 position
		{
			get { return parent == null ? localPosition : parent.position + parent.rotation * localPosition; }
			set { localPosition = parent == null ? value : Quaternion.Inverse(parent.rotation) * (value - parent.position); }
		}

		public Quaternion rotation
		{
			get { return parent == null ? localRotation : parent.rotation * localRotation; }
			set { localRotation = parent == null ? value : Quaternion.Inverse(parent.rotation) * value; }
		}

		public Vector3 eulerAngles
		{
			get { return rotation.eulerAngles; }
			set { rotation = Quaternion.Euler(value.x, value.y, value.z); }
		}

		public Vector3 localEulerAngles { get { return localRotation.eulerAngles; } }

		public Transform Find(string name)
		{
			// Only direct children match here. Unity's Transform.Find also follows a path such as
			// "a/b".
			return children.FirstOrDefault(c => c.name == name);
		}

		public void Rotate(float x, float y, float z)
		{
			localRotation = localRotation * Quaternion.Euler(x, y, z);
		}

		public void Rotate(Vector3 axis, float angle)
		{
			localRotation = localRotation * Quaternion.AngleAxis(angle, axis);
		}
	}

	[Flags]
	public enum RigidbodyConstraints { None = 0, FreezePositionY = 4 }

	public class Rigidbody : Component
	{
		public Vector3 velocity, angularVelocity;
		public bool useGravity = true, freezeRotation;
		public RigidbodyConstraints constraints;
		internal Vector3 force;

		// Mass 1: the force is applied over the next fixed step.
		public void AddForce(Vector3 force)
		{
			this.force += force;
		}
	}

	public class Collider : Component
	{
		public bool isTrigger;
	}

	public class BoxCollider : Collider
	{
		public Vector3 center, size = new Vector3(1f, 1f, 1f);

		internal bool Overlaps(BoxCollider o)
		{
			Vector3 d = transform.position + center - o.transform.position - o.center;
			return Math.Abs(d.x) * 2f < size.x + o.size.x && Math.Abs(d.y) * 2f < size.y + o.size.y && Math.Abs(d.z) * 2f < size.z + o.size.z;
		}
	}

	public class BoxCollider2D : Behaviour
	{
	}

	public class Collision
	{
		public Transform transform;
	}

	public class AudioClip : Object
	{
	}

	public class AudioSource : Behaviour
	{
		public AudioClip clip;
		public bool isPlaying;

		/// <summary>
		/// isPlaying stays true here until Stop or Pause, since no clip ever ends. Unity clears it
		/// once a non-looping clip has played.
		/// </summary>
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
		public void Pause() { isPlaying = false; }
		public void PlayOneShot(AudioClip clip) { }
	}

	public class Material
	{
		Dictionary<string, Color> colors = new Dictionary<string, Color>();

		public Color GetColor(string property)
		{
			Color c;
			colors.TryGetValue(property, out c);
			return c;
		}

		public void SetColor(string property, Color color)
		{
			colors[property] = color;
		}
	}

	public class Renderer : Component
	{
		public bool enabled = true;
		public Material material = new Material();
	}

	public class Animation : Behaviour
	{
		public bool isPlaying;

		/// <summary>
		/// Any name plays here. Unity returns false when the Animation has no clip by that name.
		/// </summary>
		public bool Play(string animation)
		{
			isPlaying = true;
			return true;
		}
	}

	public struct Vector2
	{
		public float x, y;

		public Vector2(float x, float y)
		{
			this.x = x;
			this.y = y;
		}
	}

	public struct Vector3
	{
		public float x, y, z;

		public Vector3(float x, float y, float z)
		{
			this.x = x;
			this.y = y;
			this.z = z;
		}

		public static Vector3 zero { get { return new Vector3(0f, 0f, 0f); } }
		public static Vector3 forward { get { return new Vector3(0f, 0f, 1f); } }
		public static Vector3 up { get { return new Vector3(0f, 1f, 0f); } }
		public static Vector3 left { get { return new Vector3(-1f, 0f, 0f); } }
		public float magnitude { get { return (float)Math.Sqrt(x * x + y * y + z * z); } }

		public static Vector3 operator +(Vector3 a, Vector3 b) { return new Vector3(a.x + b.x, a.y + b.y, a.z + b.z); }
		public static Vector3 operator -(Vector3 a, Vector3 b) { return new Vector3(a.x - b.x, a.y - b.y, a.z - b.z); }
		public static Vector3 operator *(Vector3 a, float f) { return new Vector3(a.x * f, a.y * f, a.z * f); }
		public static Vector3 operator *(float f, Vector3 a) { return a * f; }

		public static Vector3 Lerp(Vector3 a, Vector3 b, float t)
		{
			t = Mathf.Clamp01(t);
			return a + (b - a) * t;
		}

		public override string ToString()
		{
			return "(" + x.ToString("F2") + ", " + y.ToString("F2") + ", " + z.ToString("F2") + ")";
		}
	}

	public struct Quaternion
	{
		public float x, y, z, w;

		public Quaternion(float x, float y, float z, float w)
		{
			this.x = x;
			this.y = y;
			this.z = z;
			this.w = w;
		}

		public static Quaternion identity { get { return new Quaternion(0f, 0f, 0f, 1f); } }

		public static Quaternion AngleAxis(float angle, Vector3 axis)
		{
			float half = angle * Mathf.Deg2Rad / 2f;
			Vector3 n = axis * (1f / axis.magnitude);
			float s = (float)Math.Sin(half);
			return new Quaternion(n.x * s, n.y * s, n.z * s, (float)Math.Cos(half));
		}

		// Z first, then X, then Y, as the engine applies them.
		public static Quaternion Euler(float x, float y, float z)
		{
			return AngleAxis(y, Vector3.up) * AngleAxis(x, new Vector3(1f, 0f, 0f)) * AngleAxis(z, Vector3.forward);
		}

		public static Quaternion Inverse(Quaternion q)
		{
			return new Quaternion(-q.x, -q.y, -q.z, q.w);
		}

		public static Quaternion operator *(Quaternion a, Quaternion b)
		{
			return new Quaternion(
				a.w * b.x + a.x * b.w + a.y * b.z - a.z * b.y,
				a.w * b.y - a.x * b.z + a.y * b.w + a.z * b.x,
				a.w * b.z + a.x * b.y - a.y * b.x + a.z * b.w,
				a.w * b.w - a.x * b.x - a.y * b.y - a.z * b.z);
		}

		public static Vector3 operator *(Quaternion q, Vector3 v)
		{
			Quaternion r = q * new Quaternion(v.x, v.y, v.z, 0f) * Inverse(q);
			return new Vector3(r.x, r.y, r.z);
		}

		public static Quaternion Slerp(Quaternion a, Quaternion b, float t)
		{
			t = Mathf.Clamp01(t);
			float dot = a.x * b.x + a.y * b.y + a.z * b.z + a.w * b.w;
			if(dot < 0f)
			{
				b = new Quaternion(-b.x, -b.y, -b.z, -b.w);
				dot = -dot;
			}
			float wa = 1f - t, wb = t;
			if(dot < 0.9995f)
			{
				double angle = Math.Acos(dot);
				wa = (float)(Math.Sin((1f - t) * angle) / Math.Sin(angle));
				wb = (float)(Math.Sin(t * angle) / Math.Sin(angle));
			}
			Quaternion q = new Quaternion(a.x * wa + b.x * wb, a.y * wa + b.y * wb, a.z * wa + b.z * wb, a.w * wa + b.w * wb);
			float n = (float)Math.Sqrt(q.x * q.x + q.y * q.y + q.z * q.z + q.w * q.w);
			return new Quaternion(q.x / n, q.y / n, q.z / n, q.w / n);
		}

		// Angles from 0 to 360, for the order of Euler.
		public Vector3 eulerAngles
		{
			get
			{
				float m12 = 2f * (y * z - w * x), m02 = 2f * (x * z + w * y), m22 = 1f - 2f * (x * x + y * y);
				float m10 = 2f * (x * y + w * z), m11 = 1f - 2f * (x * x + z * z), m20 = 2f * (x * z - w * y), m00 = 1f - 2f * (y * y + z * z);
				double ax = Math.Asin(Math.Max(-1f, Math.Min(1f, -m12))), ay, az = 0;
				if(Math.Abs(m12) < 0.9999f)
				{
					ay = Math.Atan2(m02, m22);
					az = Math.Atan2(m10, m11);
				}
				else ay = Math.Atan2(-m20, m00);
				return new Vector3(Degrees(ax), Degrees(ay), Degrees(az));
			}
		}

		static float Degrees(double radians)
		{
			float d = (float)(radians / Mathf.Deg2Rad) % 360f;
			return d < 0f ? d + 360f : d;
		}
	}

	public static class Mathf
	{
		public const float Deg2Rad = (float)(Math.PI / 180.0);

		public static float Clamp01(float t) { return Math.Max(0f, Math.Min(1f, t)); }
		public static float Lerp(float a, float b, float t) { return a + (b - a) * Clamp01(t); }
		public static float Abs(float f) { return Math.Abs(f); }
		public static int RoundToInt(float f) { return (int)Math.Round(f); }

		// A critically damped spring towards the target over the frame's time.
		public static float SmoothDamp(float current, float target, ref float currentVelocity, float smoothTime)
		{
			// Unity's SmoothDamp also caps the speed and never passes the target; this one does
			// neither.
			float omega = 2f / Math.Max(0.0001f, smoothTime);
			float x = omega * Time.deltaTime;
			float exp = 1f / (1f + x + 0.48f * x * x + 0.235f * x * x * x);
			float change = current - target;
			float temp = (currentVelocity + omega * change) * Time.deltaTime;
			currentVelocity = (currentVelocity - omega * temp) * exp;
			return target + (change + temp) * exp;
		}
	}

	public struct Color
	{
		public float r, g, b, a;

		public Color(float r, float g, float b, float a)
		{
			this.r = r;
			this.g = g;
			this.b = b;
			this.a = a;
		}

		public static Color black { get { return new Color(0f, 0f, 0f, 1f); } }
		public static Color white { get { return new Color(1f, 1f, 1f, 1f); } }
	}

	public struct Color32
	{
		public byte r, g, b, a;

		public static implicit operator Color(Color32 c)
		{
			return new Color(c.r / 255f, c.g / 255f, c.b / 255f, c.a / 255f);
		}
	}

	public static class Random
	{
		static System.Random random = new System.Random();

		public static int Range(int min, int max) { return random.Next(min, max); }
		public static float Range(float min, float max) { return min + (float)random.NextDouble() * (max - min); }
	}

	public static class Time
	{
		public static float deltaTime, time, timeScale = 1f;
		public static float fixedDeltaTime = 0.02f;
		/// <summary>
		/// This is always one fixed step here, whatever timeScale is. Unity gives the real time the
		/// frame took.
		/// </summary>
		public static float unscaledDeltaTime { get { return fixedDeltaTime; } }
		internal static int frameCount;
	}

	public enum KeyCode { None, Escape }

	public enum TouchPhase { Began, Moved, Stationary, Ended, Canceled }

	public struct Touch
	{
		public TouchPhase phase;
		public Vector2 deltaPosition;
	}

	// The host sets the input for each frame.
	public static class Input
	{
		public static Touch[] touches = new Touch[0];
		public static Vector3 acceleration;
		public static KeyCode keyUp;

		public static int touchCount { get { return touches.Length; } }
		public static Touch GetTouch(int index) { return touches[index]; }
		public static bool GetKeyUp(KeyCode key) { return key == keyUp; }
	}

	// Kept in PlayerPrefs.txt in the working folder, a line a key.
	public static class PlayerPrefs
	{
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> values;

		static Dictionary<string, string> Values()
		{
			if(values == null)
			{
				values = new Dictionary<string, string>();
				if(File.Exists(file))
				{
					foreach(string line in File.ReadAllLines(file))
					{
						string[] kv = line.Split('\t');
						if(kv.Length == 2) values[kv[0]] = kv[1];
					}
				}
			}
			return values;
		}

		internal static void Clear()
		{
			values = new Dictionary<string, string>();
		}

		public static string GetString(string key)
		{
			string value;
			return Values().TryGetValue(key, out value) ? value : string.Empty;
		}

		public static void SetString(string key, string value)
		{
			Values()[key] = value;
		}

		/// <summary>
		/// Only Save writes the file here. Unity also writes PlayerPrefs when the application
		/// quits.
		/// </summary>
		public static void Save()
		{
			File.WriteAllLines(file, Values().Select(kv => kv.Key + "\t" + kv.Value));
		}
	}

	public static class Screen
	{
		public static int width, height, sleepTimeout;
		public static bool fullScreen;

		public static void SetResolution(int width, int height, bool fullScreen)
		{
			Screen.width = width;
			Screen.height = height;
			Screen.fullScreen = fullScreen;
		}
	}

	public static class Debug
	{
		public static void Log(object message)
		{
			Console.WriteLine(message);
		}
	}

	public static class Application
	{
		public static string loadedLevelName = string.Empty;

		public static void LoadLevel(string name)
		{
			// The level is built at once, in the middle of the caller's frame. Unity finishes
			// loading in the next frame.
			Engine.Load(name);
		}

		public static void OpenURL(string url)
		{
			Debug.Log("OpenURL " + url);
		}
	}

	// A sign-in stand-in: a local player is signed in, and what is reported is logged.
	public static class Social
	{
		public static SocialPlatforms.LocalUser localUser = new SocialPlatforms.LocalUser();

		public static void ReportScore(long score, string board, Action<bool> callback)
		{
			Debug.Log("ReportScore " + score + " " + board);
			callback(true);
		}

		public static void ReportProgress(string achievement, double progress, Action<bool> callback)
		{
			Debug.Log("ReportProgress " + achievement + " " + progress);
			callback(true);
		}
	}
}

namespace UnityEngine.SocialPlatforms
{
	public class LocalUser
	{
		public bool authenticated;

		public void Authenticate(Action<bool> callback)
		{
			authenticated = true;
			Debug.Log("Signed in a local player");
			callback(true);
		}
	}
}
