// Stand-in for the Unity engine, not Unity itself: one scene of GameObjects that the host in
// example/ builds and runs frame by frame, with only the members that the scripts and the host use.
using System;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public class Object {
	string objectName;
	public virtual string name { get { return objectName; } set { objectName = value; } }
	
	/// <summary>
	/// Copies a GameObject with all its components (fields copied, references kept) into the scene,
	/// to be started in the next frame.
	/// </summary>
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		GameObject prefab = (GameObject)original;
		GameObject copy = new GameObject(prefab.name + "(Clone)");
		foreach(Component c in prefab.GetComponents<Component>()) {
			if(!(c is Transform)) copy.Attach((Component)c.MemberwiseClone());
		}
		copy.transform.position = position;
		copy.transform.rotation = rotation;
		copy.transform.localScale = prefab.transform.localScale;
		Console.WriteLine("instantiate " + copy.name + " " + position);
		return copy;
	}
	
	/// <summary>
	/// The object leaves the scene at the end of the frame; its pending invokes are dropped now.
	/// </summary>
	public static void Destroy(Object obj) {
		GameObject o = (GameObject)obj;
		if(o.destroyed) return;
		o.destroyed = true;
		Engine.invokes.RemoveAll(i => i.target.gameObject == o);
		Console.WriteLine("destroy " + o.name);
	}
}

public class GameObject : Object {
	List<Component> components = new List<Component>();
	internal bool destroyed;
	
	public GameObject(string name, params Type[] components) {
		this.name = name;
		AddComponent(typeof(Transform));
		foreach(Type t in components) AddComponent(t);
		Engine.scene.Add(this);
	}
	
	public static GameObject Find(string name) {
		return Engine.scene.Find(o => o.name == name);
	}
	
	public T GetComponent<T>() where T : Component {
		return components.OfType<T>().FirstOrDefault();
	}
	
	public T[] GetComponents<T>() where T : Component {
		return components.OfType<T>().ToArray();
	}
	
	public T AddComponent<T>() where T : Component {
		return (T)AddComponent(typeof(T));
	}
	
	/// <summary>
	/// Finds the component's class by name in the loaded assemblies.
	/// </summary>
	public Component AddComponent(string className) {
		return AddComponent(AppDomain.CurrentDomain.GetAssemblies().Select(a => a.GetType(className)).First(t => t != null));
	}
	
	Component AddComponent(Type type) {
		Component c = (Component)Activator.CreateInstance(type);
		Attach(c);
		return c;
	}
	
	internal void Attach(Component c) {
		c.gameObject = this;
		components.Add(c);
	}
	
	public void SendMessage(string methodName, object value = null) {
		foreach(MonoBehaviour b in GetComponents<MonoBehaviour>()) Engine.Call(b, methodName, value);
	}
	
	public Transform transform { get { return GetComponent<Transform>(); } }
	public Rigidbody rigidbody { get { return GetComponent<Rigidbody>(); } }
	public AudioSource audio { get { return GetComponent<AudioSource>(); } }
	public Renderer renderer { get { return GetComponent<Renderer>(); } }
	public Camera camera { get { return GetComponent<Camera>(); } }
	public Collider collider { get { return GetComponent<Collider>(); } }
}

public class Component : Object {
	public GameObject gameObject { get; internal set; }
	public override string name { get { return gameObject.name; } set { gameObject.name = value; } }
	
	public T GetComponent<T>() where T : Component {
		return gameObject.GetComponent<T>();
	}
	
	public Transform transform { get { return gameObject.transform; } }
	public Rigidbody rigidbody { get { return gameObject.rigidbody; } }
	public AudioSource audio { get { return gameObject.audio; } }
	public Renderer renderer { get { return gameObject.renderer; } }
	public Camera camera { get { return gameObject.camera; } }
	public Collider collider { get { return gameObject.collider; } }
}

public class MonoBehaviour : Component {
	public void Invoke(string methodName, float time) {
		InvokeRepeating(methodName, time, 0);
	}
	
	public void InvokeRepeating(string methodName, float time, float repeatRate) {
		Engine.invokes.Add(new Engine.Invocation { target = this, method = methodName, time = Time.time + time, repeat = repeatRate });
	}
}

/// <summary>
/// The player loop and what the host drives: levels by name, clicks, collisions and frames.
/// </summary>
public static class Engine {
	public static List<GameObject> scene = new List<GameObject>();
	public static Dictionary<string, Action> levels = new Dictionary<string, Action>();
	public static bool quit;
	/// <summary>Texture name of the button that answers true in the next OnGUI pass.</summary>
	public static string click;
	internal static string levelToLoad;
	internal static List<Invocation> invokes = new List<Invocation>();
	static HashSet<MonoBehaviour> started = new HashSet<MonoBehaviour>();
	
	internal class Invocation {
		public MonoBehaviour target;
		public string method;
		public float time, repeat;
	}
	
	/// <summary>
	/// Clears the scene and runs the host's builder of that level.
	/// </summary>
	public static void Load(string level) {
		scene.Clear();
		invokes.Clear();
		started.Clear();
		Console.WriteLine("load level " + level);
		levels[level]();
	}
	
	public static void Frame() {
		Time.deltaTime = 0.02f * Time.timeScale;
		Time.time += Time.deltaTime;
		foreach(MonoBehaviour b in Behaviours().Where(b => started.Add(b))) Call(b, "Start");
		Send("FixedUpdate");
		foreach(Rigidbody r in scene.SelectMany(o => o.GetComponents<Rigidbody>())) r.Step();
		Send("Update");
		// A small margin keeps float time from missing a call that is due this frame.
		foreach(Invocation i in invokes.Where(i => i.time <= Time.time + 0.0001f).ToList()) {
			if(!invokes.Contains(i)) continue;
			if(i.repeat > 0) i.time += i.repeat; else invokes.Remove(i);
			Call(i.target, i.method);
		}
		Send("OnGUI");
		GUI.EndPass();
		scene.RemoveAll(o => o.destroyed);
		if(levelToLoad != null) {
			string level = levelToLoad;
			levelToLoad = null;
			Load(level);
		}
	}
	
	/// <summary>
	/// Both objects get OnCollisionEnter, each with one contact whose otherCollider is the other's.
	/// </summary>
	public static void Hit(GameObject a, GameObject b) {
		a.SendMessage("OnCollisionEnter", new Collision(b.collider));
		b.SendMessage("OnCollisionEnter", new Collision(a.collider));
	}
	
	static List<MonoBehaviour> Behaviours() {
		return scene.Where(o => !o.destroyed).SelectMany(o => o.GetComponents<MonoBehaviour>()).ToList();
	}
	
	static void Send(string message) {
		foreach(MonoBehaviour b in Behaviours().Where(started.Contains)) Call(b, message);
	}
	
	internal static void Call(MonoBehaviour b, string message, params object[] args) {
		MethodInfo m = b.GetType().GetMethod(message, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		if(m != null && !b.gameObject.destroyed) m.Invoke(b, m.GetParameters().Length == 0 ? null : args);
	}
}

public static class Time {
	public static float time;
	public static float deltaTime;
	public static float timeScale = 1;
}

public static class Input {
	/// <summary>Set by the host; an axis never set reads 0.</summary>
	public static Dictionary<string, float> axes = new Dictionary<string, float>();
	
	public static float GetAxis(string axisName) {
		float value;
		axes.TryGetValue(axisName, out value);
		return value;
	}
}

public static class Screen {
	public static int width = 800;
	public static int height = 600;
}

public static class Application {
	public static void LoadLevel(string name) {
		Engine.levelToLoad = name;
	}
	
	public static void Quit() {
		Console.WriteLine("quit");
		Engine.quit = true;
	}
}
