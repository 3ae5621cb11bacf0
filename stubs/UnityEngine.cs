// Stand-in for the Unity engine (UnityEngine), not the engine itself: only the members that src/
// calls, and the engine's own part that the host drives (Engine: scene builders, frames, timers and
// held keys). Nothing is drawn or played.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine {
	
	public struct Vector3 {
		public float x, y, z;
		
		public Vector3 (float x, float y, float z) {
			this.x = x; this.y = y; this.z = z;
		}
	}
	
	public class Object {
		
		/// <summary>
		/// The components of that type on active objects, in an array of that exact element type.
		/// </summary>
		public static Object[] FindObjectsOfType (Type type) {
			Component[] found = Engine.ActiveComponents().Where(type.IsInstanceOfType).ToArray();
			Array result = Array.CreateInstance(type, found.Length);
			Array.Copy(found, result, found.Length);
			return (Object[])result;
		}
	}
	
	public class Component : Object {
		public GameObject gameObject;
	}
	
	public class Transform : Component {
		public Vector3 localPosition;
		internal List<Transform> children = new List<Transform>();
		Transform parentTransform;
		
		public Transform parent {
			get { return parentTransform; }
			set { parentTransform = value; value.children.Add(this); }
		}
		
		public Transform FindChild (string name) {
			return children.Find(c => c.gameObject.name == name);
		}
		
		public Transform GetChild (int index) {
			return children[index];
		}
	}
	
	public class MonoBehaviour : Component {
		internal bool started;
		
		/// <summary>
		/// Calls the method after that many seconds of game time.
		/// </summary>
		public void Invoke (string methodName, float time) {
			Engine.timers.Add(new Engine.Timer { behaviour = this, method = methodName, due = Engine.time + time });
		}
		
		public void StartCoroutine (string methodName) {
			Engine.Resume(this, (IEnumerator)GetType().GetMethod(methodName, Engine.flags).Invoke(this, null));
		}
	}
	
	public class AudioSource : Component {
		public bool mute;
	}
	
	public class WaitForSeconds {
		public float seconds;
		
		public WaitForSeconds (float seconds) {
			this.seconds = seconds;
		}
	}
	
	public class GameObject : Object {
		public string name;
		public Transform transform;
		internal List<Component> components = new List<Component>();
		bool isActive = true;
		
		public GameObject (string name) {
			this.name = name;
			transform = AddComponent<Transform>();
			Engine.objects.Add(this);
		}
		
		public GameObject gameObject {
			get { return this; }
		}
		
		/// <summary>
		/// The object's own flag, as in Unity 3. Switching it sends OnEnable or OnDisable, and
		/// switching it off stops the object's coroutines.
		/// </summary>
		public bool active {
			get { return isActive; }
			set {
				if (isActive == value) return;
				isActive = value;
				Switched();
			}
		}
		
		/// <summary>
		/// Sets the flag of the object and all below it before any of them hears OnEnable or OnDisable.
		/// </summary>
		public void SetActiveRecursively (bool state) {
			GameObject[] changed = Tree().Where(go => go.isActive != state).ToArray();
			foreach (GameObject go in changed) go.isActive = state;
			foreach (GameObject go in changed) go.Switched();
		}
		
		IEnumerable<GameObject> Tree () {
			return transform.children.SelectMany(c => c.gameObject.Tree()).Prepend(this);
		}
		
		void Switched () {
			if (!isActive) Engine.timers.RemoveAll(t => t.routine != null && t.behaviour.gameObject == this);
			foreach (Component c in components.ToArray()) Engine.Send(c, isActive ? "OnEnable" : "OnDisable");
		}
		
		public T GetComponent<T> () where T : Component {
			return components.OfType<T>().FirstOrDefault();
		}
		
		public T AddComponent<T> () where T : Component, new() {
			T component = new T();
			component.gameObject = this;
			components.Add(component);
			return component;
		}
		
		/// <summary>
		/// Calls the method, public or not, on each of the object's components that has it. An
		/// inactive object gets nothing.
		/// </summary>
		public void SendMessage (string methodName, object value = null) {
			if (!active) return;
			bool received = false;
			foreach (Component c in components.ToArray()) received |= Engine.Send(c, methodName, value);
			if (!received) Console.WriteLine("SendMessage " + methodName + " has no receiver on " + name);
		}
	}
	
	public static class Time {
		public static float timeScale = 1;
		public static float deltaTime;
		
		public static float realtimeSinceStartup {
			get { return (float)Engine.realtime; }
		}
	}
	
	public static class Input {
		
		public static bool GetKey (string name) {
			return Engine.keys.Contains(name);
		}
	}
	
	/// <summary>
	/// Kept in PlayerPrefs.txt in the working directory, so values last to the next launch.
	/// </summary>
	public static class PlayerPrefs {
		const string file = "PlayerPrefs.txt";
		static Dictionary<string, string> prefs = File.Exists(file) ? File.ReadAllLines(file).Select(l => l.Split('\t', 2)).ToDictionary(p => p[0], p => p[1]) : new Dictionary<string, string>();
		
		public static int GetInt (string key) {
			int value;
			int.TryParse(GetString(key), out value);
			return value;
		}
		
		public static void SetInt (string key, int value) {
			SetString(key, value.ToString());
		}
		
		public static string GetString (string key) {
			string value;
			return prefs.TryGetValue(key, out value) ? value : "";
		}
		
		public static void SetString (string key, string value) {
			prefs[key] = value ?? "";
			Save();
		}
		
		public static void DeleteAll () {
			prefs.Clear();
			Save();
		}
		
		static void Save () {
			File.WriteAllLines(file, prefs.Select(p => p.Key + "\t" + p.Value));
		}
	}
	
	public static class Application {
		
		public static void OpenURL (string url) {
			Console.WriteLine("OpenURL " + url);
		}
		
		/// <summary>
		/// Drops every object, builds the named scene again and sends Awake and OnEnable to the
		/// behaviours of its active objects.
		/// </summary>
		public static void LoadLevel (string name) {
			Engine.objects.Clear();
			Engine.timers.Clear();
			Engine.scenes[name]();
			foreach (MonoBehaviour b in Engine.Behaviours()) {
				Engine.Send(b, "Awake");
				Engine.Send(b, "OnEnable");
			}
		}
		
		public static void Quit () {
			Engine.Broadcast("OnApplicationQuit");
			Engine.quit = true;
		}
	}
	
	/// <summary>
	/// The Java side of the device: prints each static call with its class and arguments.
	/// </summary>
	public class AndroidJavaObject {
		protected string className;
		
		public AndroidJavaObject (string className) {
			this.className = className;
		}
		
		public T GetStatic<T> (string fieldName) {
			return (T)(object)new AndroidJavaObject(className + "." + fieldName);
		}
		
		public void CallStatic (string methodName, params object[] args) {
			Console.WriteLine(className + "." + methodName + "(" + string.Join(", ", args) + ")");
		}
	}
	
	public class AndroidJavaClass : AndroidJavaObject {
		
		public AndroidJavaClass (string className) : base(className) {
		}
	}
	
	/// <summary>
	/// The engine's own part, which the host calls: the scene builders by name, the scene's objects,
	/// held keys, and the frame step with its Invokes and coroutines.
	/// </summary>
	public static class Engine {
		public const float step = 1f / 32;
		public static Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		public static List<GameObject> objects = new List<GameObject>();
		public static HashSet<string> keys = new HashSet<string>();
		public static bool quit;
		internal const BindingFlags flags = BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic;
		internal static double time, realtime;
		internal static List<Timer> timers = new List<Timer>();
		
		internal class Timer {
			public MonoBehaviour behaviour;
			public string method;
			public IEnumerator routine;
			public double due;
		}
		
		/// <summary>
		/// Advances time by one step, calls Start once on each active behaviour before its first
		/// Update, Update on the active started ones, then the due Invokes and coroutines.
		/// </summary>
		public static void Frame () {
			realtime += step;
			Time.deltaTime = step * Time.timeScale;
			time += Time.deltaTime;
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.gameObject.active && !b.started) {
					b.started = true;
					Send(b, "Start");
				}
			}
			foreach (MonoBehaviour b in Behaviours()) {
				if (b.gameObject.active && b.started) Send(b, "Update");
			}
			foreach (Timer t in timers.Where(t => t.due <= time).ToArray()) {
				timers.Remove(t);
				if (t.routine != null) Resume(t.behaviour, t.routine);
				else Send(t.behaviour, t.method);
			}
		}
		
		/// <summary>
		/// Sends an engine message, such as OnApplicationPause, to every behaviour of the active objects.
		/// </summary>
		public static void Broadcast (string methodName, object value = null) {
			foreach (MonoBehaviour b in Behaviours()) Send(b, methodName, value);
		}
		
		internal static IEnumerable<Component> ActiveComponents () {
			return objects.Where(o => o.active).SelectMany(o => o.components);
		}
		
		internal static MonoBehaviour[] Behaviours () {
			return ActiveComponents().OfType<MonoBehaviour>().ToArray();
		}
		
		/// <summary>
		/// Calls the method if the component declares it; says whether it did.
		/// </summary>
		internal static bool Send (Component target, string methodName, object value = null) {
			MethodInfo method = target.GetType().GetMethod(methodName, flags);
			if (method == null) return false;
			method.Invoke(target, method.GetParameters().Length == 0 ? null : new[] { value });
			return true;
		}
		
		internal static void Resume (MonoBehaviour b, IEnumerator routine) {
			if (!routine.MoveNext()) return;
			WaitForSeconds wait = routine.Current as WaitForSeconds;
			timers.Add(new Timer { behaviour = b, routine = routine, due = time + (wait == null ? 0 : wait.seconds) });
		}
	}
}
