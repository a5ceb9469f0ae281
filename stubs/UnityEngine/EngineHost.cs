// The engine stand-in's own host class (not Unity API): runs frames, registers scene builders by
// name, loads scenes, and resets everything. It also holds what the engine keeps behind the API:
// the live objects, coroutines, invokes, pending destroys and scene loads.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq;
using System.Reflection;

namespace UnityEngine
{
	public static class EngineHost
	{
		/// <summary>Seconds one frame advances the clock.</summary>
		public const float Step = 0.02f;

		internal static readonly List<GameObject> objects = new List<GameObject>();
		internal static readonly List<MonoBehaviour> behaviours = new List<MonoBehaviour>();
		internal static readonly List<Coroutine> coroutines = new List<Coroutine>();
		internal static readonly List<InvokeEntry> invokes = new List<InvokeEntry>();
		private static readonly List<KeyValuePair<Object, float>> destroys = new List<KeyValuePair<Object, float>>();
		private static readonly Dictionary<string, Action> scenes = new Dictionary<string, Action>();
		private static readonly Dictionary<(Type, string), MethodInfo> methods = new Dictionary<(Type, string), MethodInfo>();
		private static List<MonoBehaviour> deferred;
		private static AsyncOperation pendingLoad;
		private static bool quit;

		private sealed class Due { public float time; }

		internal class InvokeEntry
		{
			public MonoBehaviour target;
			public string methodName;
			public float due;
			public float repeat;
		}

		/// <summary>Registers what the scene of that name holds: the builder creates its objects.</summary>
		public static void RegisterScene(string name, Action builder) { scenes[name] = builder; }

		/// <summary>Creates objects as a loaded scene does: Awake and OnEnable run once the builder has set every field.</summary>
		public static void Build(Action builder)
		{
			List<MonoBehaviour> outer = deferred;
			deferred = new List<MonoBehaviour>();
			try { builder(); }
			finally
			{
				List<MonoBehaviour> created = deferred;
				deferred = outer;
				foreach (MonoBehaviour mb in created) Activate(mb);
			}
		}

		/// <summary>Clears every object, scene, time and saved value: a fresh engine.</summary>
		public static void Reset()
		{
			foreach (GameObject go in objects.ToArray()) go.destroyed = true;
			objects.Clear();
			behaviours.Clear();
			coroutines.Clear();
			invokes.Clear();
			destroys.Clear();
			scenes.Clear();
			pendingLoad = null;
			deferred = null;
			quit = false;
			Time.Reset();
			Application.loadedLevelName = string.Empty;
			Input.Reset();
			Handheld.vibrations = 0;
			AndroidJavaClass.billingPays = false;
			PlayerPrefs.Reset();
		}

		public static void Frames(int count) { for (int i = 0; i < count; i++) Frame(); }

		/// <summary>Runs frames until the condition holds; false when it didn't within maxFrames.</summary>
		public static bool RunUntil(Func<bool> condition, int maxFrames = 10000)
		{
			for (int i = 0; i < maxFrames; i++)
			{
				if (condition()) return true;
				Frame();
			}
			return condition();
		}

		public static void Frame()
		{
			if (quit) return;
			Time.Advance();
			MonoBehaviour[] live = behaviours.ToArray();
			foreach (MonoBehaviour mb in live)
				if (!mb.started && mb.isActiveAndEnabled && !mb.destroyed)
				{
					mb.started = true;
					Call(mb, "Start", null, false);
				}
			live = behaviours.Where(b => b.started).ToArray();
			// FixedUpdate runs exactly once per frame here, while Unity runs it once per fixed
			// timestep, which can be zero or several times in one frame.
			Each(live, "FixedUpdate");
			Each(live, "Update");
			// Animations advance with the frame, as the engine's animation step does.
			foreach (GameObject go in objects.ToArray())
				foreach (Component c in go.components)
					if (c is Animation a && a.isActiveAndEnabled && !a.destroyed) a.Step();
			RunInvokes();
			RunCoroutines(false);
			Each(live, "LateUpdate");
			// OnGUI is called once per frame here, while Unity calls it once for each GUI event,
			// which includes at least layout and repaint.
			Each(live, "OnGUI");
			RunCoroutines(true);
			RunDestroys();
			RunSceneLoad();
			Input.EndFrame();
		}

		internal static void Quit()
		{
			Each(behaviours.ToArray(), "OnApplicationQuit");
			PlayerPrefs.Save();
			// After this, later frames do nothing, but the process keeps running and no object is
			// destroyed, whereas Unity ends the player and sends OnDisable and OnDestroy.
			quit = true;
		}

		private static void Each(MonoBehaviour[] live, string message)
		{
			foreach (MonoBehaviour mb in live)
				if (mb.isActiveAndEnabled && !mb.destroyed) Call(mb, message, null, false);
		}

		// ---- messages ----

		internal static Type FindType(string name)
		{
			foreach (Assembly a in AppDomain.CurrentDomain.GetAssemblies())
			{
				Type t = a.GetType(name, false);
				if (t != null && typeof(Component).IsAssignableFrom(t)) return t;
			}
			return null;
		}

		internal static MethodInfo FindMethod(Type type, string name)
		{
			if (methods.TryGetValue((type, name), out MethodInfo found)) return found;
			for (Type t = type; t != null && t != typeof(MonoBehaviour); t = t.BaseType)
			{
				found = t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly)
					.Where(m => m.Name == name && m.GetParameters().Length <= 1).OrderBy(m => m.GetParameters().Length).FirstOrDefault();
				if (found != null) break;
			}
			methods[(type, name)] = found;
			return found;
		}

		/// <summary>Calls a method by name, any access level, as the engine calls messages. False when there is none.</summary>
		internal static bool Call(MonoBehaviour mb, string name, object value, bool withValue)
		{
			MethodInfo m = FindMethod(mb.GetType(), name);
			if (m == null) return false;
			object result = InvokeMethod(mb, m, value, withValue);
			if (result is IEnumerator routine) StartCoroutine(mb, routine);
			return true;
		}

		private static object InvokeMethod(MonoBehaviour mb, MethodInfo m, object value, bool withValue)
		{
			ParameterInfo[] ps = m.GetParameters();
			object[] args = new object[0];
			if (ps.Length == 1)
			{
				Type pt = ps[0].ParameterType;
				object arg = value;
				if (arg == null) arg = pt.IsValueType ? Activator.CreateInstance(pt) : null;
				else if (!pt.IsInstanceOfType(arg) && arg is IConvertible) arg = Convert.ChangeType(arg, pt);
				args = new[] { arg };
			}
			try { return m.Invoke(mb, args); }
			catch (TargetInvocationException e)
			{
				Debug.LogException(e.InnerException);
				return null;
			}
		}

		// ---- life cycle ----

		internal static void ComponentAdded(Component c)
		{
			MonoBehaviour mb = c as MonoBehaviour;
			if (mb == null) return;
			behaviours.Add(mb);
			if (deferred != null) deferred.Add(mb);
			else Activate(mb);
		}

		private static void Activate(MonoBehaviour mb)
		{
			if (mb.destroyed || mb.gameObject == null || !mb.gameObject.activeInHierarchy) return;
			if (!mb.awoken)
			{
				mb.awoken = true;
				Call(mb, "Awake", null, false);
			}
			if (mb.enabled && !mb.onEnabled && !mb.destroyed && mb.gameObject.activeInHierarchy)
			{
				mb.onEnabled = true;
				Call(mb, "OnEnable", null, false);
			}
		}

		private static void Deactivate(MonoBehaviour mb)
		{
			if (!mb.onEnabled) return;
			mb.onEnabled = false;
			Call(mb, "OnDisable", null, false);
		}

		internal static void EnabledChanged(MonoBehaviour mb, bool enabled)
		{
			if (deferred != null && deferred.Contains(mb)) return;
			if (enabled) Activate(mb);
			else Deactivate(mb);
		}

		internal static void ActivationChanged(GameObject go, bool nowActive)
		{
			foreach (MonoBehaviour mb in Subtree(go).Where(g => g == go || g.activeFlag).SelectMany(g => g.components.OfType<MonoBehaviour>()).ToArray())
			{
				if (nowActive)
				{
					if (deferred == null || !deferred.Contains(mb)) Activate(mb);
				}
				else
				{
					Deactivate(mb);
					coroutines.RemoveAll(c => c.owner == mb);
				}
			}
		}

		internal static List<GameObject> Subtree(GameObject go)
		{
			List<GameObject> list = new List<GameObject> { go };
			for (int i = 0; i < list.Count; i++)
				foreach (Transform child in list[i].transform.children) list.Add(child.gameObject);
			return list;
		}

		internal static void QueueDestroy(Object obj, float delay) { destroys.Add(new KeyValuePair<Object, float>(obj, Time.time + delay)); }

		private static void RunDestroys()
		{
			foreach (var entry in destroys.ToArray())
				if (entry.Value <= Time.time)
				{
					destroys.Remove(entry);
					DestroyNow(entry.Key);
				}
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.destroyed) return;
			if (obj is GameObject go)
			{
				List<GameObject> tree = Subtree(go);
				foreach (GameObject g in tree)
					foreach (MonoBehaviour mb in g.components.OfType<MonoBehaviour>().ToArray())
						Deactivate(mb);
				foreach (GameObject g in tree)
					foreach (Component c in g.components.ToArray())
						RemoveComponent(c);
				if (go.transform.parent != null) go.transform.parent.children.Remove(go.transform);
				foreach (GameObject g in tree)
				{
					g.destroyed = true;
					objects.Remove(g);
				}
			}
			else if (obj is Component c)
			{
				if (c is Transform) return;
				if (c is MonoBehaviour mb) Deactivate(mb);
				RemoveComponent(c);
				c.gameObject.components.Remove(c);
			}
			else obj.destroyed = true;
		}

		private static void RemoveComponent(Component c)
		{
			if (c is MonoBehaviour mb)
			{
				if (mb.awoken) Call(mb, "OnDestroy", null, false);
				behaviours.Remove(mb);
				coroutines.RemoveAll(r => r.owner == mb);
				invokes.RemoveAll(i => i.target == mb);
			}
			c.destroyed = true;
		}

		// ---- coroutines and invokes ----

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine co = new Coroutine { owner = owner, routine = routine };
			if (routine == null) { co.done = true; return co; }
			coroutines.Add(co);
			Advance(co);
			return co;
		}

		private static void Advance(Coroutine co)
		{
			bool more;
			try { more = co.routine.MoveNext(); }
			catch (Exception e)
			{
				Debug.LogException(e);
				more = false;
			}
			if (!more || co.done)
			{
				co.done = true;
				coroutines.Remove(co);
				return;
			}
			object y = co.routine.Current;
			if (y is WaitForSeconds w) co.waitFor = new Due { time = Time.time + w.seconds };
			else if (y is IEnumerator nested) co.waitFor = StartCoroutine(co.owner, nested);
			else co.waitFor = y;
			co.yieldFrame = Time.frameCount;
		}

		private static bool Ready(Coroutine co, bool endOfFrame)
		{
			object w = co.waitFor;
			if (w is WaitForEndOfFrame) return endOfFrame;
			if (endOfFrame) return false;
			if (w is Due due) return Time.time >= due.time - 0.00001f;
			if (w is AsyncOperation op) return op.isDone;
			if (w is Coroutine other) return other.done;
			return Time.frameCount > co.yieldFrame;
		}

		private static void RunCoroutines(bool endOfFrame)
		{
			foreach (Coroutine co in coroutines.ToArray())
			{
				if (co.done || co.owner.destroyed || !coroutines.Contains(co)) continue;
				if (Ready(co, endOfFrame)) Advance(co);
			}
		}

		internal static void AddInvoke(MonoBehaviour target, string methodName, float time, float repeat)
		{
			invokes.Add(new InvokeEntry { target = target, methodName = methodName, due = Time.time + time, repeat = repeat });
		}

		private static void RunInvokes()
		{
			// A rate shorter than a frame is caught up within the frame.
			foreach (InvokeEntry i in invokes.ToArray())
				while (invokes.Contains(i) && i.due <= Time.time + 0.00001f)
				{
					if (i.repeat < 0) invokes.Remove(i);
					else i.due += i.repeat > 0 ? i.repeat : Step;
					if (!i.target.destroyed && i.target.gameObject.activeInHierarchy) Call(i.target, i.methodName, null, false);
				}
		}

		// ---- scenes ----

		internal static AsyncOperation RequestLoad(string name)
		{
			if (!scenes.ContainsKey(name))
			{
				Debug.LogError("Level '" + name + "' couldn't be loaded because it has not been added to the build settings.");
				return new AsyncOperation();
			}
			pendingLoad = new AsyncOperation { sceneName = name, waitOneFrame = true };
			return pendingLoad;
		}

		private static void RunSceneLoad()
		{
			AsyncOperation op = pendingLoad;
			if (op == null) return;
			if (op.waitOneFrame)
			{
				op.waitOneFrame = false;
				op.progress = 0.9f;
				return;
			}
			if (!op.allowSceneActivation)
			{
				op.progress = 0.9f;
				return;
			}
			pendingLoad = null;
			LoadNow(op.sceneName);
			op.progress = 1f;
			op.isDone = true;
		}

		/// <summary>Loads a registered scene at once: every object not kept by DontDestroyOnLoad goes, then the builder runs.</summary>
		private static void LoadNow(string name)
		{
			foreach (GameObject go in objects.Where(g => g.transform.parent == null && !g.keepOnLoad).ToArray()) DestroyNow(go);
			destroys.RemoveAll(d => d.Key.destroyed);
			Application.loadedLevelName = name;
			Time.LevelLoaded();
			Build(scenes[name]);
		}
	}
}
