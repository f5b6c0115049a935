// Stand-in for the Unity 4 engine: what the scripts call, with no renderer, sound or physics; Engine is the host's part.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine;

public struct Vector3 {
	public float x, y, z;
	public Vector3(float x, float y, float z) { this.x = x; this.y = y; this.z = z; }
	public static Vector3 zero => new Vector3(0, 0, 0);
	public static Vector3 up => new Vector3(0, 1, 0);
	public static Vector3 right => new Vector3(1, 0, 0);
	/// <summary>
	/// Any index other than 0 or 1 returns z, unlike Unity, which throws for an index outside 0 to
	/// 2.
	/// </summary>
	public float this[int i] => i == 0 ? x : i == 1 ? y : z;
	public static Vector3 operator +(Vector3 a, Vector3 b) => new Vector3(a.x + b.x, a.y + b.y, a.z + b.z);
	public static Vector3 operator -(Vector3 a) => a * -1;
	public static Vector3 operator -(Vector3 a, Vector3 b) => a + -b;
	public static Vector3 operator *(Vector3 a, float f) => new Vector3(a.x * f, a.y * f, a.z * f);
	public static Vector3 operator *(float f, Vector3 a) => a * f;
	public static Vector3 Lerp(Vector3 a, Vector3 b, float t) => a + (b - a) * Mathf.Clamp01(t);
}

public struct Quaternion {
	public float x, y, z, w;
	public Quaternion(float x, float y, float z, float w) { this.x = x; this.y = y; this.z = z; this.w = w; }
	public static Quaternion identity => new Quaternion(0, 0, 0, 1);
	public static Quaternion Lerp(Quaternion a, Quaternion b, float t) => Normalized(Mathf.Lerp(a.x, b.x, t), Mathf.Lerp(a.y, b.y, t), Mathf.Lerp(a.z, b.z, t), Mathf.Lerp(a.w, b.w, t));
	internal static Quaternion Normalized(float x, float y, float z, float w) {
		float n = (float)Math.Sqrt(x * x + y * y + z * z + w * w);
		return new Quaternion(x / n, y / n, z / n, w / n);
	}
}

public struct Color {
	/// <summary>
	/// All three are default values, unlike Unity's full red, green and blue.
	/// </summary>
	public static Color red, green, blue;
}

public static class Random {
	static System.Random r = new System.Random();
	public static int seed { set { r = new System.Random(value); } }
	public static int Range(int min, int max) => r.Next(min, max);
	public static float Range(float min, float max) => min + (float)r.NextDouble() * (max - min);
	public static Quaternion rotation => Quaternion.Normalized(Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f), Range(-1f, 1f));
}

public static class Mathf {
	public static float Sin(float f) => (float)Math.Sin(f);
	public static float Lerp(float a, float b, float t) => a + (b - a) * Clamp01(t);
	public static float Min(float a, float b) => Math.Min(a, b);
	public static float Max(float a, float b) => Math.Max(a, b);
	internal static float Clamp01(float t) => Math.Min(Math.Max(t, 0), 1);
}

public static class Time {
	/// <summary>
	/// deltaTime stays 0.02 every frame, unlike Unity, where it is the measured frame time.
	/// </summary>
	public static float time, deltaTime = 0.02f, fixedDeltaTime = 0.02f;
}

public enum KeyCode { Escape }

public static class Input {
	public static Vector3 mousePosition;
	public static List<KeyCode> keys = new();
	public static bool[] buttons = new bool[3];
	public static bool GetKey(KeyCode key) => keys.Contains(key);
	public static bool GetMouseButton(int button) => buttons[button];
}

public static class Screen {
	public static int height = 600;
}

public static class Application {
	public static bool quit;
	public static void Quit() => quit = true;
}

public static class Debug {
	public static void Log(object message) => Console.WriteLine(message);
	public static void LogWarning(object message) => Log(message);
	/// <summary>
	/// Draws nothing, unlike Unity, which shows the line in the Scene view.
	/// </summary>
	public static void DrawLine(Vector3 start, Vector3 end, Color color, float duration = 0) { }
}

public class Object {
	public virtual string name { get; set; }
	public static Object Instantiate(Object original, Vector3 position, Quaternion rotation) {
		Component c = original as Component;
		GameObject g = (c != null ? c.gameObject : (GameObject)original).Copy(null);
		g.transform.position = position;
		g.transform.rotation = rotation;
		return c != null ? g.components[c.gameObject.components.IndexOf(c)] : g;
	}
	/// <summary>
	/// A component passed here fails the cast to GameObject, unlike Unity, which destroys just that
	/// component.
	/// </summary>
	public static void Destroy(Object obj) => Engine.destroyed.Add((GameObject)obj);
	public static T[] FindObjectsOfType<T>() => GameObject.scene.SelectMany(g => g.components).OfType<T>().ToArray();
}

public class GameObject : Object {
	internal static List<GameObject> scene = new();
	internal List<Component> components = new();
	public string tag = "Untagged";
	public int layer;
	public Transform transform => (Transform)components[0];
	public GameObject(string name) { this.name = name; AddComponent<Transform>(); scene.Add(this); }
	public T AddComponent<T>() where T : Component, new() { T c = new T(); c.gameObject = this; components.Add(c); return c; }
	public T GetComponent<T>() => components.OfType<T>().FirstOrDefault();
	public static GameObject Find(string name) => scene.Find(g => g.name == name);
	internal GameObject Copy(Transform parent) {
		GameObject g = (GameObject)MemberwiseClone();
		scene.Add(g);
		g.components = components.Select(c => c.CopyTo(g)).ToList();
		g.transform.children = new();
		g.transform.p = parent;
		parent?.children.Add(g.transform);
		foreach (Transform t in transform.children) t.gameObject.Copy(g.transform);
		return g;
	}
}

public class Component : Object {
	public GameObject gameObject;
	public Transform transform => gameObject.transform;
	public override string name => gameObject.name;
	public string tag => gameObject.tag;
	public AudioSource audio => GetComponent<AudioSource>();
	public Rigidbody rigidbody => GetComponent<Rigidbody>();
	public T GetComponent<T>() => gameObject.GetComponent<T>();
	public T GetComponentInParent<T>() {
		T c = GetComponent<T>();
		return c != null || transform.parent == null ? c : transform.parent.GetComponentInParent<T>();
	}
	public T[] GetComponentsInChildren<T>() {
		return gameObject.components.OfType<T>().Concat(transform.children.SelectMany(t => t.GetComponentsInChildren<T>())).ToArray();
	}
	internal Component CopyTo(GameObject g) { Component c = (Component)MemberwiseClone(); c.gameObject = g; return c; }
}

public class Transform : Component {
	internal Transform p;
	internal List<Transform> children = new();
	public Vector3 localPosition;
	public Quaternion rotation = Quaternion.identity;
	public Vector3 localScale = new Vector3(1, 1, 1);
	public Transform parent {
		get { return p; }
		set {
			Vector3 world = position;
			p?.children.Remove(this);
			p = value;
			p?.children.Add(this);
			position = world;
		}
	}
	/// <summary>
	/// World position is the parent's position plus the local position, ignoring the parent's
	/// rotation and scale, unlike Unity.
	/// </summary>
	public Vector3 position {
		get { return p == null ? localPosition : p.TransformPoint(localPosition); }
		set { localPosition = p == null ? value : p.InverseTransformPoint(value); }
	}
	public Vector3 TransformPoint(Vector3 point) => position + point;
	public Vector3 InverseTransformPoint(Vector3 point) => point - position;
	public Transform GetChild(int index) => children[index];
	public Transform Find(string name) => children.Find(t => t.name == name);
}

public class MonoBehaviour : Component {
	public void StartCoroutine(string methodName, object value = null) {
		Engine.Routine r = new Engine.Routine { owner = this, e = (IEnumerator)(value == null ? Call(methodName) : Call(methodName, value)) };
		Engine.routines.Add(r);
		Engine.Step(r);
	}
	internal object Call(string method, params object[] args) {
		MethodInfo m = GetType().GetMethod(method, BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic);
		return m == null ? null : m.Invoke(this, args);
	}
}

public class WaitForSeconds {
	internal float end;
	public WaitForSeconds(float seconds) { end = Time.time + seconds; }
}

public class WaitForFixedUpdate { }

public class Collider : Component {
	public Vector3 size = new Vector3(1, 1, 1);
}

public class Rigidbody : Component {
	public Vector3 velocity;
	public float drag;
	/// <summary>
	/// Ignores the position and the body's mass and only adds force times the fixed step to
	/// velocity, unlike Unity, which also applies torque and divides by mass.
	/// </summary>
	public void AddForceAtPosition(Vector3 force, Vector3 position) => velocity = velocity + force * Time.fixedDeltaTime;
}

public struct Ray {
	public Vector3 origin, direction;
}

public struct RaycastHit {
	public Collider collider;
	public Vector3 point;
}

public struct ContactPoint {
	public Vector3 point;
}

public class Collision {
	public Collider collider;
	public ContactPoint[] contacts;
}

public static class Physics {
	public static bool Raycast(Ray ray, out RaycastHit hit, float distance) => SphereCast(ray.origin, 0, ray.direction, out hit, distance, -1);
	/// <summary>
	/// Tests a box with half size radius on each axis against axis-aligned boxes, unlike Unity,
	/// which casts a sphere against the real collider shapes.
	/// </summary>
	public static bool SphereCast(Vector3 origin, float radius, Vector3 direction, out RaycastHit hit, float distance, int layerMask) {
		hit = new RaycastHit();
		float nearest = float.MaxValue;
		foreach (Collider c in Object.FindObjectsOfType<Collider>()) {
			float enter = Enter(c, origin, new Vector3(radius, radius, radius), direction, distance);
			if ((layerMask >> c.gameObject.layer & 1) == 1 && enter < nearest) {
				nearest = enter;
				hit.collider = c;
				hit.point = origin + direction * enter;
			}
		}
		return hit.collider != null;
	}
	// how far a box of half size extent goes from origin along direction to touch c
	internal static float Enter(Collider c, Vector3 origin, Vector3 extent, Vector3 direction, float distance) {
		float enter = 0, exit = distance;
		for (int i = 0; i < 3; i++) {
			float a = (c.transform.position[i] - c.size[i] / 2 - extent[i] - origin[i]) / direction[i];
			float b = (c.transform.position[i] + c.size[i] / 2 + extent[i] - origin[i]) / direction[i];
			enter = Math.Max(enter, Math.Min(a, b));
			exit = Math.Min(exit, Math.Max(a, b));
		}
		return enter <= exit ? enter : float.PositiveInfinity;
	}
}

public class Camera : Component {
	public static Camera main => FindObjectsOfType<Camera>().FirstOrDefault(c => c.tag == "MainCamera");
	/// <summary>
	/// Maps 100 pixels to one unit from the camera's position with no projection or rotation,
	/// unlike Unity.
	/// </summary>
	public Vector3 ScreenToWorldPoint(Vector3 p) => transform.position + new Vector3(p.x / 100, p.y / 100, p.z);
	public Ray ScreenPointToRay(Vector3 p) => new Ray { origin = ScreenToWorldPoint(p), direction = new Vector3(0, 0, 1) };
}

public class AudioSource : Component {
	public float pitch = 1;
	public bool isPlaying;
	/// <summary>
	/// Only sets the flag: nothing plays and isPlaying never turns false again, unlike Unity, where
	/// it is read-only and clears when playback ends.
	/// </summary>
	public void Play() => isPlaying = true;
}

public class ParticleSystem : Component {
	public bool isPlaying;
	public void Play() => isPlaying = true;
}

public class Mesh : Object { }

public class MeshFilter : Component {
	public Mesh sharedMesh;
	public Mesh mesh { get => sharedMesh; set => sharedMesh = value; }
}

public class TextMesh : Component {
	public string text;
}

public static class Resources {
	public static Dictionary<string, Object[]> folders = new();
	/// <summary>
	/// A path with no folder entry throws KeyNotFoundException, unlike Unity, which returns an
	/// empty array.
	/// </summary>
	public static T[] LoadAll<T>(string path) => folders[path].OfType<T>().ToArray();
}

public static class Engine {
	internal class Routine {
		internal MonoBehaviour owner;
		internal IEnumerator e;
		internal int frame;
	}
	internal static List<Routine> routines = new();
	internal static List<GameObject> destroyed = new();
	static HashSet<MonoBehaviour> started = new();
	static bool mouseWasDown;
	static int frame;

	public static void Reset() {
		GameObject.scene.Clear();
		routines.Clear();
		started.Clear();
		Time.time = frame = 0;
		Application.quit = false;
		Input.keys.Clear();
		Input.buttons[0] = mouseWasDown = false;
	}

	public static GameObject Prefab(GameObject g) {
		foreach (Transform t in g.transform.GetComponentsInChildren<Transform>()) GameObject.scene.Remove(t.gameObject);
		return g;
	}

	public static void Run(float seconds) {
		for (float end = Time.time + seconds; Time.time < end && !Application.quit; ) Frame();
	}

	public static void Frame() {
		frame++;
		Time.time += Time.deltaTime;
		Send("FixedUpdate");
		Collider[] colliders = Object.FindObjectsOfType<Collider>();
		foreach (Rigidbody body in Object.FindObjectsOfType<Rigidbody>()) {
			body.transform.position += body.velocity * Time.fixedDeltaTime;
			body.velocity = body.velocity * Math.Max(0, 1 - body.drag * Time.fixedDeltaTime);
			Collider own = body.GetComponent<Collider>();
			foreach (Collider c in colliders) {
				if (own != null && c.GetComponentInParent<Rigidbody>() != body && Physics.Enter(c, own.transform.position, own.size * 0.5f, Vector3.up, 0) == 0)
					Send(body.gameObject, "OnCollisionStay", new Collision { collider = c, contacts = new[] { new ContactPoint { point = body.transform.position } } });
			}
		}
		Resume(true);
		RaycastHit hit;
		if (Input.GetMouseButton(0) && !mouseWasDown && Physics.Raycast(Camera.main.ScreenPointToRay(Input.mousePosition), out hit, 1000))
			Send(hit.collider.gameObject, "OnMouseDown");
		mouseWasDown = Input.GetMouseButton(0);
		Send("Update");
		Resume(false);
		foreach (GameObject g in destroyed) Prefab(g);
		destroyed.Clear();
		routines.RemoveAll(r => !GameObject.scene.Contains(r.owner.gameObject));
	}

	internal static void Step(Routine r) {
		r.frame = frame;
		if (!r.e.MoveNext()) routines.Remove(r);
	}

	static void Resume(bool afterPhysics) {
		foreach (Routine r in routines.ToList()) {
			WaitForSeconds wait = r.e.Current as WaitForSeconds;
			if (r.frame < frame && r.e.Current is WaitForFixedUpdate == afterPhysics && (wait == null || wait.end <= Time.time)) Step(r);
		}
	}

	static void Send(string message) {
		foreach (MonoBehaviour b in Object.FindObjectsOfType<MonoBehaviour>()) {
			if (started.Add(b)) b.Call("Start");
			b.Call(message);
		}
	}

	static void Send(GameObject g, string message, params object[] args) {
		foreach (MonoBehaviour b in g.components.OfType<MonoBehaviour>()) b.Call(message, args);
	}
}
