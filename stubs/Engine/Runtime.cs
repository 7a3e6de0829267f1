// Stand-in for the game engine's player loop: keeps the scene's objects, calls the scripts' messages
// (Awake, OnEnable, Start, Update, LateUpdate, OnDisable, OnDestroy...) by name, steps coroutines and
// invokes, destroys objects at the end of the frame and hands scene loads to the host.
using System;
using System.Collections;
using System.Collections.Generic;
using System.Reflection;

namespace UnityEngine
{
	public static class Runtime
	{
		static readonly List<GameObject> s_Objects = new List<GameObject>();

		static readonly List<MonoBehaviour> s_Behaviours = new List<MonoBehaviour>();

		static readonly List<Coroutine> s_Coroutines = new List<Coroutine>();

		static readonly List<Invocation> s_Invokes = new List<Invocation>();

		static readonly List<KeyValuePair<Object, float>> s_Destroy = new List<KeyValuePair<Object, float>>();

		static readonly List<AsyncOperation> s_Loads = new List<AsyncOperation>();

		// The host's scene lines: builds the named scene's objects. Returns false for an unknown scene.
		public static Func<string, bool> SceneBuilder;

		// The host's prefab list: the object that Resources.Load gives for a path, or null.
		public static Func<string, Type, Object> ResourceBuilder;

		// Exceptions that reached the engine from a script's message or coroutine.
		public static readonly List<Exception> Exceptions = new List<Exception>();

		public static float FrameStep = 1f / 30f;

		public static string LoadedLevelName = "";

		public static int LoadedLevel;

		public static bool QuitRequested;

		// Forgets every object, coroutine and pending load: a fresh start of the player.
		public static void Reset()
		{
			foreach (GameObject go in s_Objects.ToArray())
				go.m_Destroyed = true;
			foreach (MonoBehaviour b in s_Behaviours)
				b.m_Destroyed = true;
			s_Objects.Clear();
			s_Behaviours.Clear();
			s_Coroutines.Clear();
			s_Invokes.Clear();
			s_Destroy.Clear();
			s_Loads.Clear();
			Exceptions.Clear();
			LoadedLevelName = "";
			QuitRequested = false;
			Time.Reset();
			Input.Reset();
		}

		// A prefab: an object outside the scene that gets no messages until it is instantiated.
		public static GameObject NewAsset(string name)
		{
			return new GameObject(name, true);
		}

		internal static void AddGameObject(GameObject go)
		{
			s_Objects.Add(go);
		}

		public static List<GameObject> AllGameObjects(bool includeInactive)
		{
			return s_Objects.FindAll(g => !g.m_Destroyed && (includeInactive || g.activeInHierarchy));
		}

		public static List<GameObject> Roots()
		{
			return s_Objects.FindAll(g => !g.m_Destroyed && g.transform.parent == null);
		}

		internal static List<Object> FindAll(Type type)
		{
			List<Object> found = new List<Object>();
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy)
					continue;
				if (type.IsInstanceOfType(go))
					found.Add(go);
				foreach (Component c in go.m_Components)
					if (!c.m_Destroyed && type.IsInstanceOfType(c))
						found.Add(c);
			}
			return found;
		}

		// A name, or a path of names from a root object ("/Root/Child" or "Root/Child"); active objects only.
		internal static GameObject Find(string name)
		{
			string path = name.TrimStart('/');
			int slash = path.IndexOf('/');
			foreach (GameObject go in s_Objects.ToArray())
			{
				if (go.m_Destroyed || !go.activeInHierarchy)
					continue;
				if (slash < 0)
				{
					if (go.name == path && (!name.StartsWith("/") || go.transform.parent == null))
						return go;
				}
				else if (go.transform.parent == null && go.name == path.Substring(0, slash))
				{
					Transform t = go.transform.Find(path.Substring(slash + 1));
					if (t != null && t.gameObject.activeInHierarchy)
						return t.gameObject;
				}
			}
			return null;
		}

		internal static void ComponentAdded(Component c)
		{
			// An animation with its clip plays it when its object comes into the scene active.
			Animation anim = c as Animation;
			if (anim != null && anim.playAutomatically && anim.clip != null && !c.gameObject.m_IsAsset && c.gameObject.activeInHierarchy)
				anim.Play();
			MonoBehaviour b = c as MonoBehaviour;
			if (b == null || c.gameObject.m_IsAsset)
				return;
			s_Behaviours.Add(b);
			if (c.gameObject.activeInHierarchy)
				Wake(b);
		}

		// Awake, then OnEnable, as the engine does when a script becomes active.
		internal static void Wake(MonoBehaviour b)
		{
			if (!b.m_Awoken)
			{
				b.m_Awoken = true;
				Messages.Call(b, "Awake");
			}
			if (b.m_Enabled && !b.m_Destroyed && b.gameObject.activeInHierarchy)
				Messages.Call(b, "OnEnable");
		}

		internal static void ActivationChanged(GameObject go, bool active)
		{
			if (go.m_IsAsset)
				return;
			List<Transform> subtree = new List<Transform>();
			Collect(go.transform, subtree);
			foreach (Transform t in subtree)
			{
				foreach (Component c in t.gameObject.m_Components.ToArray())
				{
					MonoBehaviour b = c as MonoBehaviour;
					if (b == null || b.m_Destroyed)
						continue;
					if (active)
					{
						if (!s_Behaviours.Contains(b))
							s_Behaviours.Add(b);
						if (go.activeInHierarchy)
							Wake(b);
					}
					else
					{
						if (b.m_Enabled && b.m_Awoken)
							Messages.Call(b, "OnDisable");
						StopCoroutines(b, x => true);
					}
				}
			}
		}

		// The objects below go whose own active flags are all set: they change state with go.
		static void Collect(Transform t, List<Transform> into)
		{
			into.Add(t);
			foreach (Transform c in t.m_Children.ToArray())
				if (c.gameObject.m_ActiveSelf && !c.m_Destroyed)
					Collect(c, into);
		}

		internal static void EnabledChanged(Behaviour b, bool enabled)
		{
			MonoBehaviour mb = b as MonoBehaviour;
			if (mb == null)
				return;
			if (enabled)
				Wake(mb);
			else if (mb.m_Awoken)
				Messages.Call(mb, "OnDisable");
		}

		internal static void QueueDestroy(Object obj, float delay)
		{
			s_Destroy.Add(new KeyValuePair<Object, float>(obj, Time.time + delay));
		}

		internal static void DestroyNow(Object obj)
		{
			if (obj.m_Destroyed)
				return;
			GameObject go = obj as GameObject;
			if (go != null)
			{
				foreach (Transform child in go.transform.m_Children.ToArray())
					DestroyNow(child.gameObject);
				bool active = go.activeInHierarchy;
				foreach (Component c in go.m_Components.ToArray())
					DestroyComponent(c, active);
				go.m_Destroyed = true;
				if (go.transform.m_Parent != null)
					go.transform.m_Parent.m_Children.Remove(go.transform);
				s_Objects.Remove(go);
				return;
			}
			Component comp = obj as Component;
			if (comp == null)
			{
				obj.m_Destroyed = true;
				return;
			}
			if (comp is Transform)
			{
				DestroyNow(comp.gameObject);
				return;
			}
			DestroyComponent(comp, comp.gameObject.activeInHierarchy);
			comp.gameObject.m_Components.Remove(comp);
		}

		static void DestroyComponent(Component c, bool active)
		{
			MonoBehaviour b = c as MonoBehaviour;
			if (b != null)
			{
				if (active && b.m_Enabled && b.m_Awoken)
					Messages.Call(b, "OnDisable");
				if (b.m_Awoken)
					Messages.Call(b, "OnDestroy");
				StopCoroutines(b, x => true);
				CancelInvoke(b, null);
				s_Behaviours.Remove(b);
			}
			c.m_Destroyed = true;
		}

		internal static Coroutine StartCoroutine(MonoBehaviour owner, IEnumerator routine)
		{
			Coroutine c = new Coroutine { m_Owner = owner, m_Routine = routine };
			if (routine == null)
			{
				c.m_Done = true;
				return c;
			}
			if (!owner.gameObject.activeInHierarchy)
			{
				Debug.LogError("Coroutine couldn't be started because the game object '" + owner.name + "' is inactive!");
				c.m_Done = true;
				return c;
			}
			s_Coroutines.Add(c);
			Advance(c);
			return c;
		}

		internal static void StopCoroutines(MonoBehaviour owner, Predicate<Coroutine> which)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Owner == (object)owner && which(c))
				{
					c.m_Done = true;
					s_Coroutines.Remove(c);
					// Nested routines started by a stopped one stop with it.
					if (c.m_Wait is Coroutine inner && inner.m_Nested)
						StopCoroutines(owner, x => x == inner);
				}
			}
		}

		// Runs the routine up to its next yield and records what it waits for.
		static void Advance(Coroutine c)
		{
			bool more;
			try
			{
				more = c.m_Routine.MoveNext();
			}
			catch (Exception e)
			{
				ReportException(e);
				more = false;
			}
			if (c.m_Done)
				return;
			if (!more)
			{
				Finish(c);
				return;
			}
			object wait = c.m_Routine.Current;
			c.m_Wait = wait;
			c.m_ResumeFrame = Time.frameCount + 1;
			if (wait is WaitForSeconds w)
				c.m_ResumeTime = Time.time + w.m_Seconds;
			else if (wait is IEnumerator nested && !(wait is CustomYieldInstruction))
			{
				Coroutine inner = StartCoroutine(c.m_Owner, nested);
				inner.m_Nested = true;
				c.m_Wait = inner;
			}
			if (c.m_Wait is Coroutine target)
			{
				if (target.m_Done)
					c.m_ResumeFrame = Time.frameCount;
				else
					target.m_Waiters.Add(c);
			}
		}

		static void Finish(Coroutine c)
		{
			c.m_Done = true;
			s_Coroutines.Remove(c);
			foreach (Coroutine w in c.m_Waiters.ToArray())
				if (!w.m_Done && w.m_Wait == c && Alive(w))
					Advance(w);
		}

		static bool Alive(Coroutine c)
		{
			return !c.m_Owner.m_Destroyed && c.m_Owner.gameObject.activeInHierarchy;
		}

		static bool Ready(Coroutine c, bool endOfFrame)
		{
			object w = c.m_Wait;
			if (w is WaitForEndOfFrame)
				return endOfFrame;
			if (endOfFrame)
				return false;
			// This is checked only in StepCoroutines, after Update, so WaitForFixedUpdate resumes
			// on the next frame's coroutine pass. Unity resumes it right after the fixed update
			// and physics step.
			if (w == null || w is WaitForFixedUpdate)
				return Time.frameCount >= c.m_ResumeFrame;
			if (w is WaitForSeconds)
				return Time.time >= c.m_ResumeTime;
			if (w is Coroutine target)
				return target.m_Done;
			if (w is AsyncOperation op)
				return op.isDone;
			if (w is CustomYieldInstruction custom)
				return !custom.keepWaiting;
			return Time.frameCount >= c.m_ResumeFrame;
		}

		static void StepCoroutines(bool endOfFrame)
		{
			foreach (Coroutine c in s_Coroutines.ToArray())
			{
				if (c.m_Done)
					continue;
				if (!Alive(c))
				{
					c.m_Done = true;
					s_Coroutines.Remove(c);
					continue;
				}
				if (Ready(c, endOfFrame))
					Advance(c);
			}
		}

		internal static void AddInvoke(MonoBehaviour b, string method, float delay, float repeat)
		{
			s_Invokes.Add(new Invocation { Owner = b, Method = method, Time = Time.time + delay, Repeat = repeat });
		}

		internal static void CancelInvoke(MonoBehaviour b, string method)
		{
			s_Invokes.RemoveAll(i => i.Owner == (object)b && (method == null || i.Method == method));
		}

		class Invocation
		{
			public MonoBehaviour Owner;
			public string Method;
			public float Time;
			public float Repeat;
		}

		internal static void RequestLoad(AsyncOperation op)
		{
			s_Loads.Add(op);
		}

		public static void ReportException(Exception e)
		{
			if (e is TargetInvocationException && e.InnerException != null)
				e = e.InnerException;
			Exceptions.Add(e);
			Debug.LogException(e);
		}

		static List<MonoBehaviour> Live()
		{
			return s_Behaviours.FindAll(b => !b.m_Destroyed && b.m_Enabled && b.gameObject.activeInHierarchy);
		}

		// The message to each started script that is still active and enabled when its turn comes.
		static void CallStarted(string message)
		{
			foreach (MonoBehaviour b in Live())
				if (b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled)
					Messages.Call(b, message);
		}

		// One frame of the player loop.
		public static void Step()
		{
			WWW.WaitPending();
			Time.Advance(FrameStep);
			Input.BeginFrame();
			foreach (MonoBehaviour b in Live())
			{
				if (!b.m_Started && !b.m_Destroyed && b.isActiveAndEnabled)
				{
					b.m_Started = true;
					Messages.Call(b, "Start");
				}
			}
			// FixedUpdate runs exactly once per frame here, just before the physics step, while
			// Unity calls it zero or more times per frame at a fixed timestep.
			CallStarted("FixedUpdate");
			Physics.Step();
			CallStarted("Update");
			foreach (Invocation i in s_Invokes.ToArray())
			{
				if (Time.time < i.Time || !s_Invokes.Contains(i))
					continue;
				if (i.Repeat > 0f)
					i.Time += i.Repeat;
				else
					s_Invokes.Remove(i);
				if (!i.Owner.m_Destroyed && i.Owner.gameObject.activeInHierarchy)
					Messages.Call(i.Owner, i.Method);
			}
			StepCoroutines(false);
			Animator.StepEvents();
			Animation.StepEvents();
			CallStarted("LateUpdate");
			CallStarted("OnGUI");
			GUI.EndFrame();
			StepCoroutines(true);
			// Pending destroys are carried out only after the end-of-frame coroutines, so
			// WaitForEndOfFrame routines still see objects destroyed this frame. Unity destroys
			// them after the Update loop, before rendering and before end-of-frame coroutines.
			foreach (KeyValuePair<Object, float> d in s_Destroy.ToArray())
			{
				if (Time.time >= d.Value)
				{
					s_Destroy.Remove(d);
					DestroyNow(d.Key);
				}
			}
			StepLoads();
		}

		static void StepLoads()
		{
			foreach (AsyncOperation op in s_Loads.ToArray())
			{
				if (op.m_Progress < 0.9f)
				{
					// Progress rises by a fixed 0.3 per frame rather than following real loading
					// as in Unity. An async load starting at 0 goes 0.3, 0.6, 0.9 over three
					// frames and activates on the fourth. A load with m_Sync set activates on the
					// frame it reaches 0.9.
					op.m_Progress = Mathf.Min(0.9f, op.m_Progress + 0.3f);
					if (op.m_Progress < 0.9f || !op.m_Sync)
						continue;
				}
				if (!op.allowSceneActivation)
					continue;
				s_Loads.Remove(op);
				Load(op.m_Scene, op.m_Additive);
				op.m_Progress = 1f;
				op.m_Done = true;
			}
		}

		static void Load(string scene, bool additive)
		{
			if (!additive)
			{
				foreach (GameObject go in Roots())
					if (!go.m_DontDestroy)
						DestroyNow(go);
			}
			LoadedLevelName = scene;
			Debug.Log("[engine] load scene " + scene + (additive ? " (additive)" : ""));
			if (SceneBuilder == null || !SceneBuilder(scene))
				Debug.LogError("Scene '" + scene + "' couldn't be loaded because it has not been added to the build settings");
			foreach (MonoBehaviour b in Live())
				Messages.Call(b, "OnLevelWasLoaded", LoadedLevel);
		}

		// Sends the engine's OnApplicationPause(bool) to every active script.
		public static void ApplicationPause(bool paused)
		{
			foreach (MonoBehaviour b in Live())
				Messages.Call(b, "OnApplicationPause", paused);
		}

		// Sends the engine's OnApplicationQuit to every active script as the game stops; what they
		// destroy goes at once.
		public static void ApplicationQuit()
		{
			foreach (MonoBehaviour b in Live())
				Messages.Call(b, "OnApplicationQuit");
			foreach (KeyValuePair<Object, float> d in s_Destroy.ToArray())
				DestroyNow(d.Key);
			s_Destroy.Clear();
		}
	}

	// Messages by name, private ones included, as the engine finds them.
	public static class Messages
	{
		static readonly Dictionary<KeyValuePair<Type, string>, MethodInfo> s_Cache = new Dictionary<KeyValuePair<Type, string>, MethodInfo>();

		public static MethodInfo Find(Type type, string name)
		{
			KeyValuePair<Type, string> key = new KeyValuePair<Type, string>(type, name);
			MethodInfo m;
			if (s_Cache.TryGetValue(key, out m))
				return m;
			for (Type t = type; t != null && m == null; t = t.BaseType)
			{
				foreach (MethodInfo mi in t.GetMethods(BindingFlags.Instance | BindingFlags.Public | BindingFlags.NonPublic | BindingFlags.DeclaredOnly))
				{
					if (mi.Name == name && mi.GetParameters().Length <= 1 && !mi.IsGenericMethodDefinition)
					{
						m = mi;
						if (mi.GetParameters().Length == 0)
							break;
					}
				}
			}
			s_Cache[key] = m;
			return m;
		}

		// Calls the method if the script has it; returns whether it had.
		public static bool Call(MonoBehaviour b, string name, object arg = null)
		{
			MethodInfo m = Find(b.GetType(), name);
			if (m == null)
				return false;
			ParameterInfo[] ps = m.GetParameters();
			object[] args = null;
			if (ps.Length == 1)
				args = new object[] { arg ?? (ps[0].ParameterType.IsValueType ? Activator.CreateInstance(ps[0].ParameterType) : null) };
			try
			{
				// Any message, Update included, that returns an IEnumerator is started as a
				// coroutine here. Unity does this only for some messages, such as Start and the
				// collision and trigger ones.
				object result = m.Invoke(b, args);
				// A message written as a coroutine (IEnumerator Start...) runs as one.
				if (result is IEnumerator routine)
					b.StartCoroutine(routine);
			}
			catch (Exception e)
			{
				Runtime.ReportException(e);
			}
			return true;
		}

		internal static void Send(GameObject go, string name, object arg)
		{
			if (!go.activeInHierarchy && !go.m_IsAsset)
				return;
			foreach (Component c in go.m_Components.ToArray())
				if (c is MonoBehaviour b && !b.m_Destroyed)
					Call(b, name, arg);
		}
	}

	public class YieldInstruction
	{
	}

	public sealed class Coroutine : YieldInstruction
	{
		internal MonoBehaviour m_Owner;
		internal IEnumerator m_Routine;
		internal string m_MethodName;
		internal bool m_Done;
		internal bool m_Nested;
		internal object m_Wait;
		internal int m_ResumeFrame;
		internal float m_ResumeTime;
		internal readonly List<Coroutine> m_Waiters = new List<Coroutine>();
	}

	public sealed class WaitForSeconds : YieldInstruction
	{
		internal float m_Seconds;

		public WaitForSeconds(float seconds)
		{
			m_Seconds = seconds;
		}
	}

	public sealed class WaitForEndOfFrame : YieldInstruction
	{
	}

	public sealed class WaitForFixedUpdate : YieldInstruction
	{
	}

	public abstract class CustomYieldInstruction : IEnumerator
	{
		public abstract bool keepWaiting { get; }

		public object Current { get { return null; } }

		public bool MoveNext() { return keepWaiting; }

		public void Reset() { }
	}

	public class AsyncOperation : YieldInstruction
	{
		internal string m_Scene;
		internal bool m_Additive;
		internal bool m_Sync;
		internal float m_Progress;
		internal bool m_Done;

		public bool allowSceneActivation { get; set; } = true;

		public float progress { get { return m_Progress; } }

		public bool isDone { get { return m_Done; } }
	}
}
