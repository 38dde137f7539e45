// The Unity stand-in's player loop: object registry, life cycle calls by name, coroutines, Invoke,
// simulated time, scene and prefab tables (filled by the host), Instantiate and Destroy.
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
		/// <summary>Scene name -> builder of its root objects (the host's scene table).</summary>
		public static readonly Dictionary<string, Action> Scenes = new Dictionary<string, Action>();
		/// <summary>Resource path -> builder of the prefab's root object (the host's prefab table).</summary>
		public static readonly Dictionary<string, Func<GameObject>> Prefabs = new Dictionary<string, Func<GameObject>>();
		/// <summary>Exceptions thrown by game code inside the loop (logged, as Unity does, and kept).</summary>
		public static readonly List<Exception> Exceptions = new List<Exception>();
		public static bool QuitRequested;
		public static int Frame;
		public const float FrameTime = 1f / 60f;

		internal static int s_buildingAssets;
		internal static string s_sceneName = "";
		static readonly List<GameObject> s_objects = new List<GameObject>();
		static readonly List<Coroutine> s_coroutines = new List<Coroutine>();
		static readonly List<Timer> s_timers = new List<Timer>();
		static readonly List<Object> s_destroyQueue = new List<Object>();
		static readonly Dictionary<string, Object> s_assets = new Dictionary<string, Object>();
		static readonly Dictionary<string, MethodInfo> s_methods = new Dictionary<string, MethodInfo>();
		static List<GameObject> s_capture;
		static string s_pendingScene;
		static AsyncOperation s_pendingOp;
		internal static string s_guiTap;
		internal static readonly HashSet<KeyCode> s_keysUp = new HashSet<KeyCode>();
		internal static Touch[] s_touches = new Touch[0];

		class Timer { public MonoBehaviour owner; public string method; public float at; }
		enum Phase { Fixed, Update, EndOfFrame }

		// ---------------------------------------------------------------- registry
		internal static void Register(GameObject go)
		{
			if (go.m_isAsset) { if (s_capture != null) s_capture.Add(go); }
			else s_objects.Add(go);
		}
		public static IEnumerable<GameObject> AllObjects() { return s_objects.Where(o => !o.m_destroyed).ToArray(); }
		public static IEnumerable<GameObject> Roots() { return s_objects.Where(o => !o.m_destroyed && o.transform.m_parent == null).ToArray(); }
		internal static List<Object> FindObjectsOfType(Type type)
		{
			List<Object> list = new List<Object>();
			foreach (GameObject go in s_objects.ToArray())
			{
				if (go.m_destroyed || !go.activeInHierarchy) continue;
				if (type.IsInstanceOfType(go)) list.Add(go);
				foreach (Component c in go.m_components)
					if (!c.m_destroyed && type.IsInstanceOfType(c) && (!(c is Behaviour) || ((Behaviour)c).m_enabled)) list.Add(c);
			}
			return list;
		}
		internal static GameObject AsGameObject(Object o) { return o as GameObject ?? (o is Component ? ((Component)o).gameObject : null); }
		internal static GameObject NewChild(string name, Transform parent)
		{
			GameObject go;
			if (parent.gameObject.m_isAsset) { s_buildingAssets++; try { go = new GameObject(name); } finally { s_buildingAssets--; } }
			else go = new GameObject(name);
			go.m_loaded = parent.gameObject.m_loaded;
			go.transform.SetParent(parent, false);
			return go;
		}
		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t;
				try { t = a.GetTypes().FirstOrDefault(x => x.Name == name && typeof(Component).IsAssignableFrom(x)); }
				catch (ReflectionTypeLoadException) { continue; }
				if (t != null) return t;
			}
			return null;
		}
		internal static bool IsBlankable(Type t)
		{
			return typeof(Component).IsAssignableFrom(t) && !t.IsAbstract && !t.ContainsGenericParameters && t != typeof(Transform)
				&& t != typeof(Component) && t != typeof(Behaviour) && t != typeof(MonoBehaviour);
		}

		// ---------------------------------------------------------------- components and life cycle
		internal static Component AddComponent(GameObject go, Type type)
		{
			Component c = (Component)Activator.CreateInstance(type, true);
			c.m_gameObject = go;
			go.m_components.Add(c);
			if (go.m_loaded) FillPlaceholders(c);
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb != null && go.activeInHierarchy) Wake(mb);
			return c;
		}
		static void Wake(MonoBehaviour mb)
		{
			if (!mb.m_awoken) { mb.m_awoken = true; CallMessage(mb, "Awake", null); }
			if (mb.m_enabled && !mb.m_onEnabled && !mb.m_destroyed && mb.gameObject.activeInHierarchy) { mb.m_onEnabled = true; CallMessage(mb, "OnEnable", null); }
		}
		static void Sleep(MonoBehaviour mb, bool stopCoroutines)
		{
			if (mb.m_onEnabled) { mb.m_onEnabled = false; CallMessage(mb, "OnDisable", null); }
			if (stopCoroutines) StopCoroutines(mb, c => true);
		}
		internal static void OnActiveChanged(GameObject go, bool was)
		{
			bool now = go.activeInHierarchy;
			if (was != now) Propagate(go, now);
		}
		internal static void OnParentChanged(GameObject go, bool was) { OnActiveChanged(go, was); }
		static void Propagate(GameObject go, bool active)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb == null || mb.m_destroyed) continue;
				if (active) { if (go.activeInHierarchy) Wake(mb); }
				else Sleep(mb, true);
			}
			foreach (Transform t in go.transform.m_children.ToArray())
				if (t.gameObject.m_activeSelf && !t.m_destroyed) Propagate(t.gameObject, active);
		}
		internal static void OnEnabledChanged(Behaviour b, bool was)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null) return;
			if (b.isActiveAndEnabled && !was) Wake(mb);
			else if (!b.isActiveAndEnabled && was) Sleep(mb, false);
		}

		/// <summary>Calls a message method by name at any access level; true when the receiver has it.</summary>
		internal static bool CallMessage(Component c, string name, object arg)
		{
			MethodInfo m = FindMethod(c.GetType(), name, arg == null ? -1 : 1);
			if (m == null) return false;
			try
			{
				object[] args = m.GetParameters().Length == 1 ? new[] { arg } : null;
				object r = m.Invoke(c, args);
				if (r is IEnumerator && c is MonoBehaviour) StartCoroutine((MonoBehaviour)c, (IEnumerator)r, name);
			}
			catch (TargetInvocationException e) { Report(e.InnerException); }
			return true;
		}
		internal static void Report(Exception e)
		{
			Exceptions.Add(e);
			Debug.LogError(e.GetType().Name + ": " + e.Message + "\n" + e.StackTrace);
		}
		internal static MethodInfo FindMethod(Type type, string name, int argc)
		{
			string key = type.FullName + "|" + name + "|" + argc;
			MethodInfo found;
			if (s_methods.TryGetValue(key, out found)) return found;
			for (Type t = type; t != null && t != typeof(object) && found == null; t = t.BaseType)
			{
				MethodInfo[] ms = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(x => x.Name == name && !x.IsGenericMethodDefinition).ToArray();
				found = ms.FirstOrDefault(x => x.GetParameters().Length == (argc == 1 ? 1 : 0))
					?? ms.FirstOrDefault(x => x.GetParameters().Length == (argc == 1 ? 0 : 1));
			}
			s_methods[key] = found;
			return found;
		}

		// ---------------------------------------------------------------- destroy
		internal static void Destroy(Object obj)
		{
			// Destroying a Transform is silently ignored here, where Unity logs an error.
			if (Object.IsNull(obj) || obj is Transform) return;
			if (!s_destroyQueue.Contains(obj)) s_destroyQueue.Add(obj);
		}
		internal static void DestroyImmediate(Object obj)
		{
			if (Object.IsNull(obj) || obj is Transform) return;
			s_destroyQueue.Remove(obj);
			DestroyNow(obj);
		}
		static void DestroyNow(Object obj)
		{
			if (obj.m_destroyed) return;
			GameObject go = obj as GameObject;
			if (go == null)
			{
				Component c = (Component)obj;
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) { Sleep(mb, true); CancelInvoke(mb); if (mb.m_awoken) CallMessage(mb, "OnDestroy", null); }
				c.m_destroyed = true;
				c.gameObject.m_components.Remove(c);
				return;
			}
			if (go.activeInHierarchy) Propagate(go, false);
			DestroyTree(go);
			if (go.transform.m_parent != null) go.transform.m_parent.m_children.Remove(go.transform);
			s_objects.RemoveAll(o => o.m_destroyed);
		}
		static void DestroyTree(GameObject go)
		{
			foreach (Component c in go.m_components.ToArray())
			{
				MonoBehaviour mb = c as MonoBehaviour;
				if (mb != null) { StopCoroutines(mb, x => true); CancelInvoke(mb); if (mb.m_awoken && !mb.m_destroyed) CallMessage(mb, "OnDestroy", null); }
				c.m_destroyed = true;
			}
			foreach (Transform t in go.transform.m_children.ToArray()) DestroyTree(t.gameObject);
			go.m_destroyed = true;
		}

		// ---------------------------------------------------------------- assets, scenes, instantiate
		/// <summary>Runs build with the objects it makes kept outside the scene (as assets) and listed.</summary>
		static List<GameObject> Capture(Action<List<GameObject>> build)
		{
			List<GameObject> outer = s_capture;
			List<GameObject> made = new List<GameObject>();
			s_capture = made;
			s_buildingAssets++;
			try { build(made); }
			finally { s_buildingAssets--; s_capture = outer; }
			return made;
		}
		/// <summary>Builds objects as loaded content: outside the scene, placeholders filled.</summary>
		static List<GameObject> BuildAssets(Action build)
		{
			return Capture(made =>
			{
				build();
				foreach (GameObject go in made.ToArray()) go.m_loaded = true;
				for (int i = 0; i < made.Count; i++)
					foreach (Component c in made[i].m_components.ToArray()) FillPlaceholders(c);
			});
		}
		static void MakeLive(List<GameObject> made)
		{
			foreach (GameObject go in made) { go.m_isAsset = false; s_objects.Add(go); }
			foreach (GameObject go in made)
				if (go.transform.m_parent == null && go.activeInHierarchy) Propagate(go, true);
		}
		public static GameObject LoadPrefab(string path)
		{
			Object asset;
			if (s_assets.TryGetValue(path, out asset)) return (GameObject)asset;
			Func<GameObject> builder;
			Prefabs.TryGetValue(path, out builder);
			GameObject root = null;
			// A path with no builder gives a blank object named after its last path segment, where
			// Unity's Resources.Load gives null for a missing resource.
			BuildAssets(() => { root = builder != null ? builder() : new GameObject(path.Substring(path.LastIndexOf('/') + 1)); });
			s_assets[path] = root;
			return root;
		}
		internal static Object LoadResource(string path, Type type)
		{
			if (type == typeof(Object) || type == typeof(GameObject) || typeof(Component).IsAssignableFrom(type))
			{
				if (Prefabs.ContainsKey(path) || type != typeof(Object) || ResourceFile(path) == null)
				{
					GameObject go = LoadPrefab(path);
					return typeof(Component).IsAssignableFrom(type) ? go.GetComponent(type) : go;
				}
			}
			if (type == typeof(Object) || type == typeof(TextAsset))
			{
				string file = ResourceFile(path);
				if (file != null) return new TextAsset(File.ReadAllBytes(file)) { name = Path.GetFileNameWithoutExtension(file) };
				if (type == typeof(TextAsset)) return null;
			}
			Object o;
			if (!s_assets.TryGetValue(type.Name + ":" + path, out o))
			{
				// A resource of any other type that is not found is made up as a fresh named
				// instance, cached by type and path, where Unity would give null.
				o = (Object)Activator.CreateInstance(type, true);
				o.name = path.Substring(path.LastIndexOf('/') + 1);
				s_assets[type.Name + ":" + path] = o;
			}
			return o;
		}
		public static string ResourcesDir
		{
			get
			{
				string d = Path.Combine(AppContext.BaseDirectory, "Resources");
				return Directory.Exists(d) ? d : Path.Combine(Directory.GetCurrentDirectory(), "Resources");
			}
		}
		static string ResourceFile(string path)
		{
			string full = Path.Combine(ResourcesDir, path);
			string dir = Path.GetDirectoryName(full);
			if (!Directory.Exists(dir)) return null;
			string name = Path.GetFileName(full);
			return Directory.GetFiles(dir).FirstOrDefault(f => Path.GetFileNameWithoutExtension(f) == name || Path.GetFileName(f) == name);
		}

		internal static Object Instantiate(Object original, Vector3? position, Quaternion? rotation)
		{
			GameObject src = AsGameObject(original);
			Dictionary<Object, Object> map = new Dictionary<Object, Object>(ReferenceEqualityComparer.Instance);
			GameObject root = null;
			List<GameObject> made = Capture(_ =>
			{
				root = CloneTree(src, null, map);
				foreach (KeyValuePair<Object, Object> kv in map.ToArray())
					if (kv.Key is Component && !(kv.Key is Transform)) CopyFields(kv.Key, kv.Value, map, true);
			});
			root.name = src.name + "(Clone)";
			root.transform.position = position ?? src.transform.position;
			root.transform.rotation = rotation ?? src.transform.rotation;
			root.transform.localScale = src.transform.localScale;
			MakeLive(made);
			return original is GameObject ? root : (Object)map[original];
		}
		static GameObject CloneTree(GameObject src, Transform parent, Dictionary<Object, Object> map)
		{
			GameObject go = new GameObject(src.name);
			go.tag = src.tag; go.layer = src.layer; go.m_activeSelf = src.m_activeSelf; go.m_loaded = src.m_loaded;
			map[src] = go; map[src.transform] = go.transform;
			if (parent != null) go.transform.SetParent(parent, false);
			go.transform.localPosition = src.transform.localPosition;
			go.transform.localRotation = src.transform.localRotation;
			go.transform.localScale = src.transform.localScale;
			foreach (Component c in src.m_components)
			{
				if (c is Transform || c.m_destroyed) continue;
				Component n = (Component)Activator.CreateInstance(c.GetType(), true);
				n.m_gameObject = go;
				if (c is Behaviour) ((Behaviour)n).m_enabled = ((Behaviour)c).m_enabled;
				go.m_components.Add(n);
				map[c] = n;
			}
			foreach (Transform t in src.transform.m_children) if (!t.m_destroyed) CloneTree(t.gameObject, go.transform, map);
			return go;
		}
		static readonly Assembly s_stubs = typeof(Engine).Assembly;
		static IEnumerable<FieldInfo> SerializedFields(Type type, bool all)
		{
			for (Type t = type; t != null && t != typeof(Object) && t != typeof(object); t = t.BaseType)
				foreach (FieldInfo f in t.GetFields(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (f.IsInitOnly || f.IsNotSerialized || f.IsLiteral) continue;
					bool stub = t.Assembly == s_stubs;
					if (stub ? all : (f.IsPublic || f.IsDefined(typeof(SerializeField), true))) yield return f;
				}
		}
		static void CopyFields(object from, object to, Dictionary<Object, Object> map, bool all)
		{
			foreach (FieldInfo f in SerializedFields(from.GetType(), all))
			{
				if (from.GetType().Assembly != s_stubs && f.DeclaringType.Assembly != s_stubs && !Serializable(f.FieldType)) continue;
				f.SetValue(to, CopyValue(f.GetValue(from), map, all));
			}
		}
		static bool Serializable(Type t)
		{
			if (t.IsPrimitive || t.IsEnum || t == typeof(string) || t.IsValueType || typeof(Object).IsAssignableFrom(t)) return true;
			if (t.IsArray) return Serializable(t.GetElementType());
			if (t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) return Serializable(t.GetGenericArguments()[0]);
			return t.IsSerializable && !typeof(Delegate).IsAssignableFrom(t) && !typeof(IEnumerable).IsAssignableFrom(t);
		}
		static object CopyValue(object v, Dictionary<Object, Object> map, bool all)
		{
			if (v == null || v is string || v.GetType().IsValueType || v is Delegate) return v;
			Object o = v as Object;
			if (!ReferenceEquals(o, null)) { Object m; return map.TryGetValue(o, out m) ? m : o; }
			Array a = v as Array;
			if (a != null)
			{
				Array n = Array.CreateInstance(a.GetType().GetElementType(), a.Length);
				for (int i = 0; i < a.Length; i++) n.SetValue(CopyValue(a.GetValue(i), map, all), i);
				return n;
			}
			IList l = v as IList;
			if (l != null && v.GetType().IsGenericType)
			{
				IList n = (IList)Activator.CreateInstance(v.GetType());
				foreach (object x in l) n.Add(CopyValue(x, map, all));
				return n;
			}
			if (v.GetType().IsSerializable && !(v is IEnumerable) && v.GetType().GetConstructor(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic, null, Type.EmptyTypes, null) != null)
			{
				object n = Activator.CreateInstance(v.GetType(), true);
				CopyFields(v, n, map, all);
				return n;
			}
			return v;
		}

		/// <summary>Loaded content: null serialized fields of component or GameObject type get a blank
		/// child named after the field; arrays stay as given, their empty slots filled.</summary>
		static void FillPlaceholders(Component c)
		{
			if (c.GetType().Assembly == s_stubs) return;
			foreach (FieldInfo f in SerializedFields(c.GetType(), false))
			{
				if (f.DeclaringType.Assembly == s_stubs) continue;
				Type t = f.FieldType;
				object v = f.GetValue(c);
				if (t == typeof(GameObject) || typeof(Component).IsAssignableFrom(t))
				{
					// Unity leaves an unassigned reference null; here it becomes a blank child
					// object, so a null test on the field is false.
					if (Object.IsNull((Object)v)) f.SetValue(c, Placeholder(c, f.Name, t));
				}
				else if (t.IsArray && (t.GetElementType() == typeof(GameObject) || typeof(Component).IsAssignableFrom(t.GetElementType())))
				{
					Array a = (Array)v ?? Array.CreateInstance(t.GetElementType(), 0);
					for (int i = 0; i < a.Length; i++)
						if (Object.IsNull((Object)a.GetValue(i))) a.SetValue(Placeholder(c, f.Name + i, t.GetElementType()), i);
					f.SetValue(c, a);
				}
				else if (v == null && t == typeof(string)) f.SetValue(c, "");
				else if (v == null && t.IsArray) f.SetValue(c, Array.CreateInstance(t.GetElementType(), 0));
				else if (v == null && t.IsGenericType && t.GetGenericTypeDefinition() == typeof(List<>)) f.SetValue(c, Activator.CreateInstance(t));
			}
		}
		static Object Placeholder(Component owner, string name, Type t)
		{
			// Types that cannot be made blank (abstract, generic, Component, Behaviour,
			// MonoBehaviour) are left null.
			if (t != typeof(GameObject) && t != typeof(Transform) && !IsBlankable(t)) return null;
			GameObject go = NewChild(name, owner.transform);
			if (t == typeof(GameObject)) return go;
			if (t == typeof(Transform)) return go.transform;
			return go.AddComponent(t);
		}

		public static AsyncOperation LoadScene(string name)
		{
			s_pendingScene = name;
			s_pendingOp = new AsyncOperation();
			return s_pendingOp;
		}
		public static string SceneName { get { return s_sceneName; } }
		static void SwitchScene()
		{
			string name = s_pendingScene;
			AsyncOperation op = s_pendingOp;
			s_pendingScene = null; s_pendingOp = null;
			foreach (GameObject go in Roots()) if (!go.m_dontDestroy) DestroyNow(go);
			s_destroyQueue.RemoveAll(o => o.m_destroyed);
			s_sceneName = name;
			Console.WriteLine("[scene] " + name);
			Action build;
			// A name missing from the table still tears down the current scene and leaves an empty
			// one, where Unity refuses to load a scene that is not in the build and keeps the
			// current one.
			if (Scenes.TryGetValue(name, out build)) MakeLive(BuildAssets(build));
			else Console.WriteLine("[scene] " + name + " is not in the scene table: empty scene");
			op.m_done = true;
		}

		// ---------------------------------------------------------------- coroutines and timers
		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine, string method)
		{
			if (routine == null) return null;
			if (owner.m_destroyed || !owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the the game object '" + owner.name + "' is inactive!");
				return null;
			}
			Coroutine c = new Coroutine { m_owner = owner, m_root = routine, m_method = method };
			c.m_stack.Push(routine);
			s_coroutines.Add(c);
			Step(c);
			return c;
		}
		static void Step(Coroutine c)
		{
			while (!c.m_done)
			{
				IEnumerator top = c.m_stack.Peek();
				bool more;
				try { more = top.MoveNext(); }
				catch (Exception e) { Report(e); c.m_done = true; break; }
				if (c.m_done) break;
				if (!more)
				{
					c.m_stack.Pop();
					if (c.m_stack.Count == 0) c.m_done = true;
					continue;
				}
				object cur = top.Current;
				if (cur is IEnumerator && !(cur is CustomYieldInstruction)) { c.m_stack.Push((IEnumerator)cur); continue; }
				c.m_wait = cur;
				c.m_yieldFrame = Frame;
				WaitForSeconds w = cur as WaitForSeconds;
				if (w != null) c.m_resumeAt = Time.time + w.m_seconds;
				break;
			}
			if (c.m_done) s_coroutines.Remove(c);
		}
		static bool Ready(Coroutine c, Phase phase)
		{
			object w = c.m_wait;
			if (w is WaitForEndOfFrame) return phase == Phase.EndOfFrame;
			if (w is WaitForFixedUpdate) return phase == Phase.Fixed && Frame > c.m_yieldFrame;
			if (phase != Phase.Update) return false;
			if (w is Coroutine) return ((Coroutine)w).m_done;
			if (w is WWW) return ((WWW)w).isDone;
			if (w is AsyncOperation) return ((AsyncOperation)w).isDone;
			if (w is CustomYieldInstruction) return !((CustomYieldInstruction)w).keepWaiting;
			if (Frame <= c.m_yieldFrame) return false;
			if (w is WaitForSeconds) return Time.time >= c.m_resumeAt - 1e-5f;
			return true;
		}
		static void Resume(Phase phase)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
			{
				if (c.m_done || c.m_owner.m_destroyed || !Ready(c, phase)) continue;
				c.m_wait = null;
				Step(c);
			}
		}
		internal static void StopCoroutines(MonoBehaviour owner, Func<Coroutine, bool> which)
		{
			foreach (Coroutine c in s_coroutines.ToArray())
				if (ReferenceEquals(c.m_owner, owner) && which(c)) { c.m_done = true; s_coroutines.Remove(c); }
		}
		internal static void AddInvoke(MonoBehaviour owner, string method, float delay)
		{
			s_timers.Add(new Timer { owner = owner, method = method, at = Time.time + delay });
		}
		static void CancelInvoke(MonoBehaviour owner) { s_timers.RemoveAll(t => ReferenceEquals(t.owner, owner)); }
		static void RunTimers()
		{
			foreach (Timer t in s_timers.OrderBy(x => x.at).ToArray())
			{
				if (Time.time < t.at - 1e-5f || !s_timers.Contains(t)) continue;
				s_timers.Remove(t);
				if (!t.owner.m_destroyed) CallMessage(t.owner, t.method, null);
			}
		}

		// ---------------------------------------------------------------- the frame
		static IEnumerable<MonoBehaviour> Behaviours()
		{
			List<MonoBehaviour> list = new List<MonoBehaviour>();
			foreach (GameObject go in s_objects.ToArray())
				if (!go.m_destroyed && go.activeInHierarchy)
					foreach (Component c in go.m_components.ToArray())
					{
						MonoBehaviour mb = c as MonoBehaviour;
						if (mb != null && !mb.m_destroyed && mb.m_enabled) list.Add(mb);
					}
			return list;
		}
		static void CallAll(string message)
		{
			foreach (MonoBehaviour mb in Behaviours())
				if (!mb.m_destroyed && mb.isActiveAndEnabled && mb.m_started) CallMessage(mb, message, null);
		}
		static void RunStarts()
		{
			for (int pass = 0; pass < 8; pass++)
			{
				bool any = false;
				foreach (MonoBehaviour mb in Behaviours())
					if (!mb.m_started && !mb.m_destroyed && mb.isActiveAndEnabled) { mb.m_started = true; any = true; CallMessage(mb, "Start", null); }
				if (!any) break;
			}
		}

		/// <summary>Runs one frame of 1/60 s simulated time.</summary>
		public static void Step()
		{
			Frame++;
			Time.Advance(FrameTime);
			RunStarts();
			// FixedUpdate, its coroutines and the physics step run exactly once a frame here,
			// where Unity runs them zero or more times per frame to keep a fixed timestep.
			CallAll("FixedUpdate");
			Resume(Phase.Fixed);
			Physics2D.Step();
			CallAll("Update");
			Resume(Phase.Update);
			RunTimers();
			CallAll("LateUpdate");
			// OnGUI is called once a frame here; Unity calls it once for each GUI event, often
			// more than once a frame.
			CallAll("OnGUI");
			s_guiTap = null;
			Resume(Phase.EndOfFrame);
			foreach (Object o in s_destroyQueue.ToArray()) DestroyNow(o);
			s_destroyQueue.Clear();
			if (s_pendingScene != null && (s_pendingOp == null || s_pendingOp.allowSceneActivation)) SwitchScene();
			s_keysUp.Clear();
		}

		// ---------------------------------------------------------------- host input
		public static void PressKey(KeyCode key) { s_keysUp.Add(key); }
		public static void TapGUI(string label) { s_guiTap = label; }
		public static void SetTouches(Touch[] touches) { s_touches = touches ?? new Touch[0]; }
	}
}
