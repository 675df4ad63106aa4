// A stand-in for the Unity engine, written for this project: the host side. It keeps the scene, runs the
// frames (Awake, OnEnable, Start, FixedUpdate, Update, coroutines, OnDisable, OnDestroy), fills the scene
// wiring that the editor would give, loads levels and prefabs, and takes the input that the host passes.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class Engine
	{
		/// <summary>
		/// Every frame is exactly this much game time, scaled by Time.timeScale, however much real
		/// time passes; in Unity, deltaTime follows the real time of each frame.
		/// </summary>
		public const float Step = 0.02f;
		internal static readonly List<GameObject> objects = new List<GameObject>();
		static readonly List<Coroutine> coroutines = new List<Coroutine>();
		static readonly List<KeyValuePair<Object, float>> doomed = new List<KeyValuePair<Object, float>>();
		static readonly List<Action> contacts = new List<Action>();
		static readonly Dictionary<int, Action> levels = new Dictionary<int, Action>();
		static readonly Dictionary<string, Action<GameObject>> prefabSetups = new Dictionary<string, Action<GameObject>>();
		static readonly Dictionary<string, Object> assets = new Dictionary<string, Object>();
		internal static readonly HashSet<string> held = new HashSet<string>(), down = new HashSet<string>(), up = new HashSet<string>();
		static readonly HashSet<string> pressed = new HashSet<string>(), toPress = new HashSet<string>(), toRelease = new HashSet<string>();
		internal static bool buildingPrefab, inFrame;
		static int levelToLoad = -1;
		public static int frameCount { get; private set; }
		/// <summary>The object under the pointer, that a ray from Camera.ScreenPointToRay hits; when it changes, the frame
		/// sends OnMouseExit to the one before and OnMouseEnter to it.</summary>
		public static GameObject pointed;
		static GameObject hovered;

		/// <summary>Forgets the scene, the levels, the prefabs, input, time and the network: a new start.</summary>
		public static void Reset()
		{
			objects.Clear(); coroutines.Clear(); errors.Clear(); doomed.Clear(); contacts.Clear(); levels.Clear(); prefabSetups.Clear(); assets.Clear();
			held.Clear(); down.Clear(); up.Clear(); pressed.Clear(); toPress.Clear(); toRelease.Clear();
			levelToLoad = -1; frameCount = 0; pointed = hovered = null; inFrame = false;
			Time.time = 0; Time.timeScale = 1;
			Input.mousePosition = Vector3.zero;
			Application.loadedLevel = 0;
			Network.Reset();
		}

		public static void RegisterLevel(int index, Action build) { levels[index] = build; }
		/// <summary>What a prefab loaded from Resources carries: its setup runs once, on the blank prefab.</summary>
		public static void RegisterPrefab(string path, Action<GameObject> setup) { prefabSetups[path] = setup; }

		public static IEnumerable<GameObject> Objects { get { return objects.Where(o => o); } }
		public static GameObject Find(string name) { return objects.FirstOrDefault(o => o && o.name == name); }
		/// <summary>The component if the object holds it; unlike GetComponent, adds none.</summary>
		public static T Existing<T>(GameObject go) where T : Component { return go.Peek<T>(); }

		// ---- input: a key or button name (KeyCode name, "Mouse0", "Inventory" ...) ----
		/// <summary>Down for one frame: down in the next frame, up in the one after.</summary>
		public static void Press(string key) { toPress.Add(key); pressed.Add(key); }
		public static void Hold(string key) { toPress.Add(key); }
		public static void Release(string key) { toRelease.Add(key); }

		// ---- frames ----
		public static void Run(int frames) { for (int i = 0; i < frames; i++) Frame(); }
		public static void RunFor(float seconds) { Run(Math.Max(1, (int)Math.Ceiling(seconds / Step - 1e-4))); }
		/// <summary>A contact that the host delivers (OnTriggerEnter, OnTriggerExit, OnCollisionEnter): it reaches the object's
		/// scripts in the physics step of the next frame, after FixedUpdate, as the engine's own contacts do.</summary>
		public static void Contact(GameObject go, string message, object arg) { contacts.Add(() => Call(go, message, arg)); }

		public static void Frame()
		{
			inFrame = true;
			frameCount++;
			Time.deltaTime = Step * Time.timeScale;
			Time.time += Time.deltaTime;
			down.Clear(); up.Clear();
			foreach (string k in toPress) { down.Add(k); held.Add(k); }
			foreach (string k in toRelease) { if (held.Remove(k)) up.Add(k); }
			toPress.Clear(); toRelease.Clear();

			List<MonoBehaviour> live = Behaviours();
			foreach (MonoBehaviour mb in live)
				if (!mb.started && Runs(mb)) { mb.started = true; Invoke(mb, "Start"); }
			// FixedUpdate runs once in each frame here, while Unity runs it as many times as fixed
			// steps fit into the frame's time, which can be none or several.
			foreach (MonoBehaviour mb in live) if (Runs(mb)) Invoke(mb, "FixedUpdate");
			foreach (GameObject go in objects.ToList())
			{
				Rigidbody r = go && go.activeInHierarchy ? go.Peek<Rigidbody>() : null;
				// A body moves only by its velocity, and nothing here changes that velocity: there
				// is no gravity, drag or collision response, unlike Unity's physics.
				if (r && !r.isKinematic) go.transform.position += r.velocity * Time.deltaTime;
			}
			List<Action> touching = contacts.ToList();
			contacts.Clear();
			// Contacts come only from the host's Contact calls, and colliders that overlap in the
			// scene send nothing; Unity finds such overlaps itself.
			foreach (Action contact in touching) contact();
			if (hovered != pointed) { GameObject was = hovered; hovered = pointed; Call(was, "OnMouseExit"); Call(pointed, "OnMouseEnter"); }
			foreach (MonoBehaviour mb in live) if (Runs(mb) && mb.started) Invoke(mb, "Update");
			ResumeCoroutines(false);
			ResumeCoroutines(true);
			inFrame = false;
			// The prefs are written at the end of every frame; Unity writes them on quit or when
			// Save is called.
			PlayerPrefs.Save();

			foreach (KeyValuePair<Object, float> d in doomed.ToList())
				if (d.Value <= Time.time + 1e-4f) { doomed.Remove(d); DestroyNow(d.Key); }
			foreach (string k in pressed) toRelease.Add(k);
			pressed.Clear();
			if (levelToLoad >= 0) { int n = levelToLoad; levelToLoad = -1; LoadLevelNow(n); }
		}

		/// <summary>The application quits: every object hears OnApplicationQuit, as Unity sends it. No frame follows, so what a
		/// script leaves for later (a level to load, a Destroy, a coroutine's next step) never comes; the prefs are written.</summary>
		public static void Quit()
		{
			inFrame = true;
			Broadcast("OnApplicationQuit");
			inFrame = false;
			PlayerPrefs.Save();
		}

		static List<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in objects.ToList())
				foreach (Component c in go.components.ToList())
					if (c is MonoBehaviour) list.Add((MonoBehaviour)c);
			return list;
		}
		static bool Runs(MonoBehaviour mb) { return !mb.destroyed && !mb.gameObject.destroyed && mb.enabled && mb.gameObject.activeInHierarchy; }

		// ---- messages: a method of that name, of any visibility, on the most derived class that has it ----
		static readonly Dictionary<string, MethodInfo[]> methodCache = new Dictionary<string, MethodInfo[]>();
		static MethodInfo[] Methods(Type t, string name)
		{
			string key = t.FullName + "::" + name;
			MethodInfo[] found;
			if (methodCache.TryGetValue(key, out found)) return found;
			found = new MethodInfo[0];
			for (Type s = t; s != null && s != typeof(MonoBehaviour); s = s.BaseType)
			{
				found = s.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly).Where(m => m.Name == name).ToArray();
				if (found.Length > 0) break;
			}
			return methodCache[key] = found;
		}

		internal static bool Invoke(MonoBehaviour mb, string name, params object[] args)
		{
			MethodInfo[] ms = Methods(mb.GetType(), name);
			MethodInfo m = ms.FirstOrDefault(x => x.GetParameters().Length == args.Length) ?? ms.FirstOrDefault(x => x.GetParameters().Length == 0);
			if (m == null) return false;
			object[] pass = m.GetParameters().Length == 0 ? new object[0] : args.Select((a, i) => Convert(a, m.GetParameters()[i].ParameterType)).ToArray();
			try
			{
				object result = m.Invoke(mb, pass);
				if (result is IEnumerator) StartCoroutine(mb, (IEnumerator)result);
			}
			catch (TargetInvocationException e) { Fault(e.InnerException); }
			return true;
		}
		static object Convert(object a, Type t)
		{
			if (a == null || t.IsInstanceOfType(a)) return a;
			if (a is IConvertible && typeof(IConvertible).IsAssignableFrom(t)) return System.Convert.ChangeType(a, t);
			return a;
		}

		/// <summary>Calls the method on every script of the object; false when none has it.</summary>
		public static bool Call(GameObject go, string name, params object[] args) { return CallScripts(go, name, args, false); }
		/// <summary>Calls it on the first script of the object that has it, as an RPC reaches only one.</summary>
		internal static bool CallFirst(GameObject go, string name, object[] args) { return CallScripts(go, name, args, true); }
		static bool CallScripts(GameObject go, string name, object[] args, bool first)
		{
			bool any = false;
			if (!go || !go.activeInHierarchy) return false;
			foreach (Component c in go.components.ToList())
				if (c is MonoBehaviour && !c.destroyed && Invoke((MonoBehaviour)c, name, args)) { any = true; if (first) break; }
			return any;
		}
		internal static void Broadcast(string name, params object[] args)
		{
			foreach (GameObject go in objects.ToList()) if (go) Call(go, name, args);
		}

		// ---- coroutines, on game time ----
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner };
			co.stack.Push(routine);
			coroutines.Add(co);
			Advance(co);
			return co;
		}
		internal static void StopCoroutine(Coroutine co) { if (co != null) { co.done = true; coroutines.Remove(co); } }
		internal static void StopCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			foreach (Coroutine co in coroutines.ToList())
				if (co.owner == (object)owner && (routine == null || co.stack.Contains(routine))) StopCoroutine(co);
		}
		/// <summary>What the scripts threw: as in the editor, it is logged and the frame goes on.</summary>
		public static readonly List<Exception> errors = new List<Exception>();
		static void Fault(Exception e)
		{
			errors.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + " " + (e.StackTrace ?? "").Split('\n').FirstOrDefault()?.Trim());
		}
		static void Advance(Coroutine co)
		{
			while (!co.done)
			{
				IEnumerator top = co.stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Fault(e); StopCoroutine(co); return; }
				if (!more)
				{
					co.stack.Pop();
					if (co.stack.Count == 0) { co.done = true; coroutines.Remove(co); }
					continue;
				}
				object y = top.Current;
				if (y is IEnumerator) { co.stack.Push((IEnumerator)y); continue; }
				if (y is Coroutine && ((Coroutine)y).done) continue;
				co.waitingFor = y;
				co.resumeAt = y is WaitForSeconds ? Time.time + ((WaitForSeconds)y).seconds : frameCount;
				return;
			}
		}
		static void ResumeCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToList())
			{
				if (co.done) continue;
				if (co.owner.destroyed || !co.owner.gameObject || !co.owner.gameObject.activeInHierarchy) { StopCoroutine(co); continue; }
				object w = co.waitingFor;
				bool ready = w is WaitForEndOfFrame ? endOfFrame
					: endOfFrame ? false
					: w is WaitForSeconds ? Time.time + 1e-4f >= co.resumeAt
					: w is Coroutine ? ((Coroutine)w).done
					: frameCount > co.resumeAt;
				if (ready) Advance(co);
			}
		}

		// ---- the scene ----
		internal static void Register(GameObject go) { if (!go.isPrefab) objects.Add(go); }

		internal static bool cloning;
		internal static void Added(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null || cloning || c.gameObject.isPrefab || !c.gameObject.activeInHierarchy) return;
			Wake(mb);
		}
		static void Wake(MonoBehaviour mb)
		{
			if (!mb.awoken) { mb.awoken = true; Invoke(mb, "Awake"); }
			if (mb.enabled && !mb.destroyed) Invoke(mb, "OnEnable");
		}
		static IEnumerable<GameObject> Tree(GameObject go)
		{
			yield return go;
			foreach (Transform t in go.transform.children.ToList())
				foreach (GameObject g in Tree(t.gameObject)) yield return g;
		}
		internal static void ActiveChanged(GameObject root, bool value)
		{
			if (root.isPrefab || (root.transform.parent != null && !root.transform.parent.gameObject.activeInHierarchy)) return;
			foreach (GameObject go in Tree(root).ToList())
			{
				if (go != root && !go.active) continue;
				foreach (Component c in go.components.ToList())
				{
					MonoBehaviour mb = c as MonoBehaviour;
					if (mb == null) continue;
					if (value) Wake(mb);
					else { if (mb.enabled) Invoke(mb, "OnDisable"); StopCoroutine(mb, null); }
				}
			}
		}
		internal static void EnabledChanged(MonoBehaviour mb, bool value)
		{
			if (mb.gameObject.isPrefab || !mb.gameObject.activeInHierarchy || !mb.awoken) return;
			Invoke(mb, value ? "OnEnable" : "OnDisable");
		}

		internal static void Destroy(Object obj, float t)
		{
			if (!obj) return;
			// Outside a frame, a Destroy with no delay takes effect at once, while Unity always
			// waits for the end of the current frame.
			if (t <= 0 && !inFrame) DestroyNow(obj);
			else doomed.Add(new KeyValuePair<Object, float>(obj, Time.time + t));
		}
		static void DestroyNow(Object obj)
		{
			if (!obj) return;
			GameObject go = obj as GameObject;
			if (go == null) { Unhook((Component)obj); ((Component)obj).gameObject.components.Remove((Component)obj); return; }
			foreach (Transform child in go.transform.children.ToList()) DestroyNow(child.gameObject);
			foreach (Component c in go.components.ToList()) Unhook(c);
			go.destroyed = true;
			objects.Remove(go);
			if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
		}
		static void Unhook(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && mb.awoken && !c.gameObject.isPrefab)
			{
				if (mb.enabled && c.gameObject.activeInHierarchy) Invoke(mb, "OnDisable");
				Invoke(mb, "OnDestroy");
				StopCoroutine(mb, null);
			}
			c.destroyed = true;
		}

		// ---- Instantiate: a copy of the object, its children, their components and field values ----
		static readonly MethodInfo memberwiseClone = typeof(object).GetMethod("MemberwiseClone", BindingFlags.Instance | BindingFlags.NonPublic);
		internal static Object Clone(Object original, Vector3 position, Quaternion rotation)
		{
			if (!original) throw new ArgumentException("The Object you want to instantiate is null.");
			GameObject source = original as GameObject ?? ((Component)original).gameObject;
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			cloning = true;
			GameObject copy;
			try { copy = CopyTree(source, null, map); }
			finally { cloning = false; }
			copy.name = source.name + "(Clone)";
			copy.transform.position = position;
			copy.transform.rotation = rotation;
			foreach (Object o in map.Values) if (o is Component) Remap((Component)o, map);
			foreach (GameObject go in Tree(copy).ToList())
				if (go.activeInHierarchy) foreach (Component c in go.components.ToList()) if (c is MonoBehaviour && !c.destroyed) Wake((MonoBehaviour)c);
			return original is GameObject ? copy : map[original];
		}
		static GameObject CopyTree(GameObject source, Transform parent, Dictionary<Object, Object> map)
		{
			bool wasPrefab = buildingPrefab;
			buildingPrefab = false;
			GameObject go = new GameObject(source.name) { tag = source.tag, layer = source.layer, active = source.active };
			buildingPrefab = wasPrefab;
			map[source] = go; map[source.transform] = go.transform;
			if (parent != null) go.transform.parent = parent;
			go.transform.localPosition = source.transform.localPosition;
			go.transform.localRotation = source.transform.localRotation;
			go.transform.localScale = source.transform.localScale;
			foreach (Component c in source.components)
			{
				if (c is Transform || c.destroyed) continue;
				Component k = (Component)memberwiseClone.Invoke(c, null);
				k.gameObject = go;
				if (k is MonoBehaviour) { ((MonoBehaviour)k).awoken = false; ((MonoBehaviour)k).started = false; }
				k.Copied();
				go.components.Add(k);
				map[c] = k;
			}
			foreach (Transform child in source.transform.children) CopyTree(child.gameObject, go.transform, map);
			return go;
		}
		static void Remap(Component c, Dictionary<Object, Object> map)
		{
			for (Type t = c.GetType(); t != null && t != typeof(Component); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					object v = f.GetValue(c);
					if (v is Object && map.ContainsKey((Object)v)) f.SetValue(c, map[(Object)v]);
					else if (v is Array && f.Name != "components")
					{
						Array a = (Array)((Array)v).Clone();
						if (a.Rank == 1)
							for (int i = 0; i < a.Length; i++)
							{
								Object e = a.GetValue(i) as Object;
								if (e != null && map.ContainsKey(e)) a.SetValue(map[e], i);
							}
						f.SetValue(c, a);
					}
				}
		}

		// ---- scene wiring that the editor would give: blank placeholders named after the field ----
		internal static void Placeholders(MonoBehaviour mb)
		{
			// An empty field that the editor would wire gets a new blank: an object made a child
			// of the script's object at its origin, or a bare material or clip. In Unity, an
			// unassigned reference stays null.
			foreach (FieldInfo f in mb.GetType().GetFields(BindingFlags.Instance | BindingFlags.Public))
			{
				if (f.IsDefined(typeof(HideInInspector), true) || f.IsNotSerialized || f.IsInitOnly) continue;
				if (f.FieldType.IsArray && f.FieldType.GetArrayRank() == 1 && Wired(f.FieldType.GetElementType()))
				{
					Array a = (Array)f.GetValue(mb);
					if (a != null)
						for (int i = 0; i < a.Length; i++)
							if (!(a.GetValue(i) as Object)) a.SetValue(Blank(f.FieldType.GetElementType(), f.Name + "[" + i + "]", mb), i);
				}
				else if (Wired(f.FieldType) && !(f.GetValue(mb) as Object)) f.SetValue(mb, Blank(f.FieldType, f.Name, mb));
			}
		}
		static bool Wired(Type t)
		{
			return t.Assembly == typeof(Object).Assembly && (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t) || t == typeof(Material) || t == typeof(AudioClip));
		}
		static Object Blank(Type t, string name, MonoBehaviour owner)
		{
			if (t == typeof(Material)) return new Material(name);
			if (t == typeof(AudioClip)) return new AudioClip { name = name };
			GameObject go = new GameObject(name);
			go.transform.parent = owner.transform;
			go.transform.localPosition = Vector3.zero;
			if (t == typeof(GameObject)) return go;
			return go.GetComponent(t);
		}

		// ---- assets ----
		internal static Object Load(string path, Type type)
		{
			string key = type.Name + ":" + path;
			Object asset;
			if (assets.TryGetValue(key, out asset)) return asset;
			// A path with no registered setup still gives an asset: a blank prefab, material or
			// clip named after the path's last part. Unity's Resources.Load gives null for an
			// asset that does not exist.
			string n = path.Substring(path.LastIndexOf('/') + 1);
			if (type == typeof(Material)) asset = new Material(n);
			else if (type == typeof(AudioClip)) asset = new AudioClip { name = n };
			else
			{
				buildingPrefab = true;
				try
				{
					GameObject prefab = new GameObject(n);
					Action<GameObject> setup;
					if (prefabSetups.TryGetValue(path, out setup)) setup(prefab);
					asset = prefab;
				}
				finally { buildingPrefab = false; }
			}
			return assets[key] = asset;
		}

		static readonly Dictionary<string, Type> typeCache = new Dictionary<string, Type>();
		internal static Type TypeNamed(string name)
		{
			Type t;
			if (typeCache.TryGetValue(name, out t)) return t;
			t = AppDomain.CurrentDomain.GetAssemblies().SelectMany(a => { try { return a.GetTypes(); } catch (ReflectionTypeLoadException e) { return e.Types.Where(x => x != null).ToArray(); } })
				.FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x));
			if (t == null) throw new ArgumentException("No component type named " + name);
			return typeCache[name] = t;
		}

		// ---- levels ----
		internal static void LoadLevel(int index)
		{
			if (inFrame) levelToLoad = index; else LoadLevelNow(index);
		}
		static void LoadLevelNow(int index)
		{
			Action build;
			if (!levels.TryGetValue(index, out build)) { Debug.LogError("Level " + index + " couldn't be loaded: it is not registered."); return; }
			foreach (GameObject go in objects.ToList())
				if (go && go.transform.parent == null && !go.keepOnLoad) DestroyNow(go);
			Application.loadedLevel = index;
			build();
			Broadcast("OnLevelWasLoaded", index);
		}
	}
}
