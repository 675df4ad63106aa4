// A stand-in for the Unity engine, written for this project: the engine's components and services.
// Rendering, sound and animation are records that can be read back, not output.
using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.IO;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public partial class Component
	{
		/// <summary>After Instantiate copied the fields: a record that must not be shared gets its own.</summary>
		internal virtual void Copied() { }
	}

	public class Material : Object
	{
		public Color color = Color.white;
		public Vector2 mainTextureOffset, mainTextureScale = new Vector2(1, 1);
		public Material(string name) { this.name = name; }
		public Material(Material source) { name = source.name; color = source.color; mainTextureOffset = source.mainTextureOffset; mainTextureScale = source.mainTextureScale; }
	}
	public class AudioClip : Object { }

	public class Renderer : Component
	{
		Material mat;
		public bool enabled = true;
		public Material material { get { return mat ?? (mat = new Material(name)); } set { mat = value == null ? null : new Material(value); } }
		internal override void Copied() { if (mat != null) mat = new Material(mat); }
	}

	public class TextMesh : Component
	{
		public string text = "";
		public Color color = Color.white;
	}

	public class AudioSource : Behaviour
	{
		/// <summary>The clips played, by name: a record, not sound.</summary>
		public List<string> played = new List<string>();
		public void PlayOneShot(AudioClip clip, float volumeScale) { played.Add(clip ? clip.name : null); }
		public void PlayOneShot(AudioClip clip) { PlayOneShot(clip, 1); }
		internal override void Copied() { played = new List<string>(); }
	}

	public class AnimationState
	{
		public string name;
		public float speed = 1, time;
		public int layer;
		/// <summary>A blank clip: there is no art, so it lasts no time.</summary>
		public float length { get { return 0; } }
	}
	public class Animation : Behaviour
	{
		Dictionary<string, AnimationState> states = new Dictionary<string, AnimationState>();
		/// <summary>The clip playing, or null when stopped: a record, not motion.</summary>
		public string playing;
		public AnimationState this[string name]
		{
			// Unity gives null for a name with no clip; here any name makes a blank state.
			get { AnimationState s; if (!states.TryGetValue(name, out s)) states[name] = s = new AnimationState { name = name }; return s; }
		}
		/// <summary>
		/// Always true, even where Unity returns false for a missing clip.
		/// </summary>
		public bool Play(string animation) { playing = animation; this[animation].time = 0; return true; }
		public bool Play() { playing = playing ?? "default"; return true; }
		public void Stop() { playing = null; }
		public void Rewind() { foreach (AnimationState s in states.Values) s.time = 0; }
		public bool isPlaying { get { return playing != null; } }
		public bool IsPlaying(string name) { return playing == name; }
		internal override void Copied() { states = new Dictionary<string, AnimationState>(); }
	}

	public class ParticleSystem : Component
	{
		public bool isPlaying;
		public void Play() { isPlaying = true; }
		public void Stop() { isPlaying = false; }
	}

	public class Light : Behaviour
	{
		public Color color = Color.white;
	}

	public class Camera : Behaviour
	{
		public float orthographicSize = 5;
		public int cullingMask = -1;
		public static Camera main
		{
			get
			{
				// Unlike Unity, the Camera's enabled flag is not checked, and a tagged object
				// without a Camera gets a blank one from this stub's GetComponent.
				GameObject go = Engine.objects.FirstOrDefault(o => o && o.tag == "MainCamera" && o.activeInHierarchy);
				return go ? go.GetComponent<Camera>() : null;
			}
		}
		float UnitsPerPixel { get { return 2 * orthographicSize / Screen.height; } }
		/// <summary>
		/// Always orthographic and unrotated: at 1280×720 and orthographicSize 5 a pixel is 10/720
		/// ≈ 0.0139 units, so pixel (1280, 360) lands 8.9 units right of the camera; Unity also
		/// honours rotation and perspective.
		/// </summary>
		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3(c.x + (p.x - Screen.width / 2f) * UnitsPerPixel, c.y + (p.y - Screen.height / 2f) * UnitsPerPixel, c.z + p.z);
		}
		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			Vector3 c = transform.position;
			return new Vector3((p.x - c.x) / UnitsPerPixel + Screen.width / 2f, (p.y - c.y) / UnitsPerPixel + Screen.height / 2f, p.z - c.z);
		}
		/// <summary>A ray into the screen at that point: it hits the object that the host says is under the pointer.</summary>
		public Ray ScreenPointToRay(Vector3 p) { return new Ray(ScreenToWorldPoint(p), Vector3.forward) { fromPointer = true }; }
	}

	public struct Resolution { public int width, height; }
	public static class Screen
	{
		public static int width = 1280, height = 720;
		public static bool fullScreen;
		/// <summary>
		/// Fixed at 1920×1080 whatever the display; Unity reports the monitor's actual mode.
		/// </summary>
		public static Resolution currentResolution { get { return new Resolution { width = 1920, height = 1080 }; } }
		public static void SetResolution(int w, int h, bool full) { width = w; height = h; fullScreen = full; }
	}
	public static class Cursor { public static bool visible = true; }

	public static class Debug
	{
		public static void Log(object message) { Console.WriteLine(message); }
		public static void LogError(object message) { Console.WriteLine("Error: " + message); }
		/// <summary>
		/// Draws nothing; Unity shows the ray in the Scene view.
		/// </summary>
		public static void DrawRay(Vector3 start, Vector3 dir, Color color) { }
	}

	// ---- physics: contacts come from the host; rays test the boxes of active objects ----
	public class Collider : Component
	{
		public bool enabled = true;
	}
	public class BoxCollider : Collider
	{
		public Vector3 center, size = Vector3.one;
	}
	public class Rigidbody : Component
	{
		public Vector3 velocity;
		public bool isKinematic, useGravity = true, detectCollisions = true;
	}
	public class Collision
	{
		public GameObject gameObject;
		public Transform transform { get { return gameObject.transform; } }
		public Collider collider { get { return gameObject.GetComponent<Collider>(); } }
	}
	public struct Ray
	{
		public Vector3 origin, direction;
		internal bool fromPointer;
		public Ray(Vector3 origin, Vector3 direction) { this.origin = origin; this.direction = direction.normalized; fromPointer = false; }
	}
	public struct RaycastHit
	{
		public Vector3 point;
		public float distance;
		public Collider collider;
		public Transform transform { get { return collider ? collider.transform : null; } }
	}
	public static class Physics
	{
		public const int DefaultRaycastLayers = ~(1 << 2);
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance) { return Raycast(ray, out hit, distance, DefaultRaycastLayers); }
		public static bool Raycast(Ray ray, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit();
			// A pointer ray ignores distance and colliders: it hits the host's object if active
			// and in the mask, with distance 0 and point at its position, not Unity's surface hit.
			if (!ray.fromPointer) return Raycast(ray.origin, ray.direction, out hit, distance, layerMask);
			GameObject go = Engine.pointed;
			if (!go || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) return false;
			hit.collider = go.GetComponent<Collider>();
			hit.point = go.transform.position;
			return true;
		}
		/// <summary>
		/// Tests only enabled BoxColliders as unrotated boxes; near starts at 0, so an origin
		/// inside a box hits at distance 0, where Unity skips colliders holding the origin.
		/// </summary>
		public static bool Raycast(Vector3 origin, Vector3 direction, out RaycastHit hit, float distance, int layerMask)
		{
			hit = new RaycastHit { distance = float.MaxValue };
			direction = direction.normalized;
			foreach (GameObject go in Engine.objects)
			{
				if (!go || !go.activeInHierarchy || (layerMask & (1 << go.layer)) == 0) continue;
				BoxCollider box = go.Peek<BoxCollider>();
				if (!box || !box.enabled) continue;
				Vector3 half = Vector3.Scale(go.transform.lossyScale, box.size) * 0.5f;
				Vector3 mid = go.transform.position + Vector3.Scale(go.transform.lossyScale, box.center);
				float near = 0, far = distance;
				bool miss = false;
				for (int i = 0; i < 3 && !miss; i++)
				{
					float o = i == 0 ? origin.x : i == 1 ? origin.y : origin.z, d = i == 0 ? direction.x : i == 1 ? direction.y : direction.z;
					float lo = (i == 0 ? mid.x : i == 1 ? mid.y : mid.z) - Math.Abs(i == 0 ? half.x : i == 1 ? half.y : half.z);
					float hi = (i == 0 ? mid.x : i == 1 ? mid.y : mid.z) + Math.Abs(i == 0 ? half.x : i == 1 ? half.y : half.z);
					if (Math.Abs(d) < 1e-6f) { miss = o < lo || o > hi; continue; }
					float t1 = (lo - o) / d, t2 = (hi - o) / d;
					near = Math.Max(near, Math.Min(t1, t2)); far = Math.Min(far, Math.Max(t1, t2));
					miss = near > far;
				}
				if (!miss && near < hit.distance) { hit.distance = near; hit.collider = box; hit.point = origin + direction * near; }
			}
			return hit.collider != null;
		}
		public static void IgnoreLayerCollision(int layer1, int layer2, bool ignore) { }
		public static void IgnoreCollision(Collider a, Collider b) { }
	}

	// ---- time, input, application, assets, saves ----
	public static class Time
	{
		public static float time, deltaTime = Engine.Step, timeScale = 1;
		public static float fixedDeltaTime = Engine.Step;
		/// <summary>
		/// No smoothing: the same as deltaTime, unlike Unity.
		/// </summary>
		public static float smoothDeltaTime { get { return deltaTime; } }
		public static int frameCount { get { return Engine.frameCount; } }
	}

	public enum KeyCode
	{
		None, Space, Return, Escape, Tab, LeftShift, RightShift, LeftControl, UpArrow, DownArrow, LeftArrow, RightArrow,
		A, B, C, D, E, F, G, H, I, J, K, L, M, N, O, P, Q, R, S, T, U, V, W, X, Y, Z,
		Alpha0, Alpha1, Alpha2, Alpha3, Alpha4, Alpha5, Alpha6, Alpha7, Alpha8, Alpha9, Mouse0, Mouse1, Mouse2
	}
	/// <summary>What the host set this frame: keys by KeyCode name, virtual buttons by name, mouse buttons as Mouse0–Mouse2.</summary>
	public static class Input
	{
		public static Vector3 mousePosition;
		public static bool GetKey(KeyCode key) { return Engine.held.Contains(key.ToString()); }
		public static bool GetKeyDown(KeyCode key) { return Engine.down.Contains(key.ToString()); }
		public static bool GetKeyUp(KeyCode key) { return Engine.up.Contains(key.ToString()); }
		public static bool GetButton(string name) { return Engine.held.Contains(name); }
		public static bool GetButtonDown(string name) { return Engine.down.Contains(name); }
		public static bool GetButtonUp(string name) { return Engine.up.Contains(name); }
		public static bool GetMouseButtonDown(int button) { return Engine.down.Contains("Mouse" + button); }
	}

	public static class Application
	{
		public static int loadedLevel { get; internal set; }
		/// <summary>At the end of the frame (at once from the host): what is not kept is destroyed, level n is built, OnLevelWasLoaded is sent.</summary>
		public static void LoadLevel(int index) { Engine.LoadLevel(index); }
	}

	public static class Resources
	{
		/// <summary>The blank asset that the caller's cast or 'as' asks for (Material, AudioClip, else a prefab), one per path.</summary>
		public static Object Load(string path) { return Engine.Load(path, CastAfterCall(new StackFrame(1))); }
		public static void UnloadUnusedAssets() { }

		static readonly MethodInfo load = typeof(Resources).GetMethod("Load");
		// Reads the caller's IL just after this call: castclass or isinst names the type asked for.
		static Type CastAfterCall(StackFrame frame)
		{
			MethodBase caller = frame.GetMethod();
			byte[] il = caller?.GetMethodBody()?.GetILAsByteArray();
			int at = frame.GetILOffset();
			if (il == null || at < 0) return typeof(GameObject);
			for (int i = at; i + 10 <= il.Length; i++)
			{
				if (il[i] != 0x28) continue;
				int token = BitConverter.ToInt32(il, i + 1);
				MethodBase m;
				try { m = caller.Module.ResolveMethod(token); } catch (ArgumentException) { continue; }
				if (m != load) continue;
				byte next = il[i + 5];
				if (next != 0x74 && next != 0x75) return typeof(GameObject);
				try { return caller.Module.ResolveType(BitConverter.ToInt32(il, i + 6)); } catch (ArgumentException) { return typeof(GameObject); }
			}
			return typeof(GameObject);
		}
	}

	/// <summary>Int and string settings in a plain text file: PLAYERPREFS_FILE, else PlayerPrefs.txt in the working directory.</summary>
	public static class PlayerPrefs
	{
		static Dictionary<string, string> values;
		static string loadedFrom;
		static string FilePath { get { return Environment.GetEnvironmentVariable("PLAYERPREFS_FILE") ?? "PlayerPrefs.txt"; } }
		static Dictionary<string, string> Values
		{
			get
			{
				string path = Path.GetFullPath(FilePath);
				if (values != null && loadedFrom == path) return values;
				values = new Dictionary<string, string>();
				loadedFrom = path;
				if (File.Exists(path))
					foreach (string line in File.ReadAllLines(path))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0) values[line.Substring(0, tab)] = line.Substring(tab + 1).Replace("\\n", "\n").Replace("\\\\", "\\");
					}
				return values;
			}
		}
		static bool dirty;
		static void Set(string key, string value)
		{
			Values[key] = value;
			dirty = true;
			// Outside a frame each Set writes the file at once; Unity writes only on Save or on
			// quitting.
			if (!Engine.inFrame) Save();
		}
		/// <summary>Writes the file; the engine calls it at the end of each frame.</summary>
		public static void Save()
		{
			if (!dirty) return;
			dirty = false;
			File.WriteAllLines(loadedFrom, values.Select(kv => kv.Key + "\t" + kv.Value.Replace("\\", "\\\\").Replace("\n", "\\n")));
		}
		public static void SetInt(string key, int value) { Set(key, value.ToString()); }
		public static int GetInt(string key) { return GetInt(key, 0); }
		public static int GetInt(string key, int defaultValue) { string v; int i; return Values.TryGetValue(key, out v) && int.TryParse(v, out i) ? i : defaultValue; }
		public static void SetString(string key, string value) { Set(key, value ?? ""); }
		public static string GetString(string key) { return GetString(key, ""); }
		public static string GetString(string key, string defaultValue) { string v; return Values.TryGetValue(key, out v) ? v : defaultValue; }
	}
}
