// Stand-in for the game engine's built-in components and assets: renderers, camera, light, audio,
// animation, particles, textures, materials, meshes, asset bundles and WWW. Nothing is drawn or
// played; each keeps the state that scripts set and read.
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class Texture : Object
	{
		public int width { get; set; } = 1;

		public int height { get; set; } = 1;
	}

	public class Texture2D : Texture
	{
		Color[] m_Pixels = new Color[1];

		public Texture2D() { }

		public Texture2D(int width, int height)
		{
			this.width = width;
			this.height = height;
			m_Pixels = new Color[width * height];
		}

		public void SetPixel(int x, int y, Color c) { m_Pixels[y * width + x] = c; }

		public void Apply() { }
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			// Unity returns null for a shader name it doesn't know; this stub always returns a new
			// Shader with that name.
			return new Shader { name = name };
		}
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();

		public Material() { }

		public Shader shader { get; set; }

		public Color color { get; set; } = Color.white;

		public Texture mainTexture { get; set; }

		public void SetTextureOffset(string name, Vector2 offset) { m_Props[name + "_offset"] = offset; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];

		public int[] triangles { get; set; } = new int[0];

		public Vector2[] uv { get; set; } = new Vector2[0];

		public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);

		public void RecalculateNormals() { }
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;
	}

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;

		// The clip's events, by time: the messages its animator's object gets as the clip plays.
		public AnimationEvent[] events { get; set; } = new AnimationEvent[0];

		public void AddEvent(AnimationEvent e)
		{
			List<AnimationEvent> all = new List<AnimationEvent>(events);
			all.Add(e);
			all.Sort((a, b) => a.time.CompareTo(b.time));
			events = all.ToArray();
		}
	}

	public class AnimationEvent
	{
		public float time { get; set; }

		public string functionName { get; set; }

		public int intParameter { get; set; }

		public float floatParameter { get; set; }

		public string stringParameter { get; set; }

		public Object objectReferenceParameter { get; set; }
	}

	public enum WrapMode { Default = 0, Once = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();
	}

	public class Renderer : Component
	{
		Material m_Material;

		Material[] m_Materials;

		public bool enabled { get; set; } = true;

		/// <summary>
		/// Unity's isVisible is true while some camera renders the renderer; here it only checks
		/// enabled and active.
		/// </summary>
		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

		public Material material
		{
			// Unity's material getter gives an instance copy of the shared material; this stub
			// makes a blank Material named after the object.
			get { return m_Material ?? (m_Material = new Material { name = name }); }
			set { m_Material = value; }
		}

		public Material[] materials
		{
			get { return m_Materials ?? (m_Materials = new[] { material }); }
			set { m_Materials = value; }
		}

		public UnityEngine.Rendering.ShadowCastingMode shadowCastingMode { get; set; } = UnityEngine.Rendering.ShadowCastingMode.On;

		public int lightmapIndex { get; set; } = -1;

		public Vector4 lightmapScaleOffset { get; set; }

		/// <summary>
		/// Unity gives the mesh's world-space box; here it is a box at the object's position, sized
		/// by its lossy scale.
		/// </summary>
		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
	}

	public class Camera : Behaviour
	{
		static readonly List<Camera> s_All = new List<Camera>();

		public Camera() { s_All.Add(this); }

		// The enabled camera tagged MainCamera.
		public static Camera main
		{
			get
			{
				s_All.RemoveAll(c => c.m_Destroyed);
				return s_All.Find(c => c.enabled && c.gameObject.activeInHierarchy && c.gameObject.tag == "MainCamera");
			}
		}

		public float fieldOfView { get; set; } = 60f;

		public float nearClipPlane { get; set; } = 0.3f;

		public float farClipPlane { get; set; } = 1000f;

		public float orthographicSize { get; set; } = 5f;

		public bool orthographic { get; set; }

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public Vector3 WorldToViewportPoint(Vector3 p)
		{
			Vector3 local = transform.InverseTransformPoint(p);
			float z = local.z;
			if (orthographic)
				return new Vector3(0.5f + local.x / (2f * orthographicSize * aspect), 0.5f + local.y / (2f * orthographicSize), z);
			float h = Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * Mathf.Max(Mathf.Abs(z), 0.0001f);
			return new Vector3(0.5f + local.x / (2f * h * aspect), 0.5f + local.y / (2f * h), z);
		}

		public Vector3 ViewportToWorldPoint(Vector3 v)
		{
			float h = orthographic ? orthographicSize : Mathf.Tan(fieldOfView * 0.5f * Mathf.Deg2Rad) * v.z;
			return transform.TransformPoint(new Vector3((v.x - 0.5f) * 2f * h * aspect, (v.y - 0.5f) * 2f * h, v.z));
		}

		public Vector3 ScreenToWorldPoint(Vector3 p)
		{
			return ViewportToWorldPoint(ScreenToViewportPoint(p));
		}

		public Vector3 ScreenToViewportPoint(Vector3 p)
		{
			return new Vector3(p.x / Screen.width, p.y / Screen.height, p.z);
		}

		/// <summary>
		/// Unity starts the ray on the near clip plane; this one starts at the camera's position.
		/// </summary>
		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 far = ScreenToWorldPoint(new Vector3(p.x, p.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}
	}

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;

		public float intensity { get; set; } = 1f;

		public float shadowStrength { get; set; } = 1f;
	}

	public class AudioListener : Behaviour
	{
	}

	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1 }

	public class AudioSource : Behaviour
	{
		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		public bool loop { get; set; }

		public bool mute { get; set; }

		public void Play()
		{
			Debug.Log("[audio] play " + (clip == null ? "(no clip)" : clip.name) + " on " + gameObject.name);
		}

		/// <summary>
		/// The delay is ignored: this logs at once, where Unity waits the given seconds.
		/// </summary>
		public void PlayDelayed(float delay) { Play(); }

		public AudioRolloffMode rolloffMode { get; set; }

		public void PlayOneShot(AudioClip c)
		{
			Debug.Log("[audio] play " + (c == null ? "(no clip)" : c.name) + " on " + gameObject.name);
		}

		public void Stop() { }

		public void Pause() { }

		public void UnPause() { }
	}

	public class AnimationState
	{
		internal float m_Start;

		public AnimationClip clip { get; internal set; }

		public float speed { get; set; } = 1f;

		public bool enabled { get; set; }

		public WrapMode wrapMode { get; set; }

		public float length { get { return clip == null ? 1f : clip.length; } }

		public float time
		{
			get { return (Time.time - m_Start) * speed; }
			set { m_Start = Time.time - value / (speed == 0f ? 1f : speed); }
		}
	}

	public class Animation : Behaviour, IEnumerable
	{
		readonly Dictionary<string, AnimationState> m_States = new Dictionary<string, AnimationState>();

		AnimationState m_Playing;

		public AnimationClip clip { get; set; }

		public bool playAutomatically { get; set; } = true;

		public WrapMode wrapMode { get; set; }

		public AnimationState this[string name]
		{
			get
			{
				AnimationState s;
				// Unity's indexer returns null for a state it doesn't have; this one makes a state
				// with a new empty clip of that name.
				if (!m_States.TryGetValue(name, out s))
					m_States[name] = s = new AnimationState { clip = new AnimationClip { name = name } };
				return s;
			}
		}

		public bool isPlaying
		{
			get { return m_Playing != null && (m_Playing.wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop || m_Playing.time < m_Playing.length); }
		}

		public bool Play() { return Play(clip == null ? "default" : clip.name); }

		public bool Play(string name)
		{
			m_Playing = this[name];
			m_Playing.m_Start = Time.time;
			m_Playing.enabled = true;
			m_NextEvent = 0;
			if (m_Playing.clip != null && m_Playing.clip.events.Length > 0)
			{
				if (!s_Playing.Contains(this))
					s_Playing.Add(this);
			}
			else
				s_Playing.Remove(this);
			// Always true, where Unity returns false when no animation has that name.
			return true;
		}

		// The animations whose playing clip has events still to send.
		static readonly List<Animation> s_Playing = new List<Animation>();

		int m_NextEvent;

		// The engine's animation step: each playing clip sends the events that its time reaches.
		internal static void StepEvents()
		{
			foreach (Animation a in s_Playing.ToArray())
			{
				AnimationState state = a ? a.m_Playing : null;
				if (state == null)
				{
					s_Playing.Remove(a);
					continue;
				}
				if (!a.gameObject.activeInHierarchy || !a.enabled)
					continue;
				AnimationEvent[] events = state.clip.events;
				while (a.m_Playing == state && a.m_NextEvent < events.Length && events[a.m_NextEvent].time <= state.time)
					Animator.Send(a.gameObject, events[a.m_NextEvent++]);
				if (a.m_Playing == state && a.m_NextEvent >= events.Length)
					s_Playing.Remove(a);
			}
		}

		/// <summary>
		/// Plays at once, where Unity by default waits for the other animations to finish.
		/// </summary>
		public AnimationState PlayQueued(string name) { Play(name); return m_Playing; }

		public void AddClip(AnimationClip c, string name) { this[name].clip = c; }

		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_States.Values).GetEnumerator(); }
	}

	public struct AnimatorStateInfo
	{
		internal int m_Hash;

		public int nameHash { get { return m_Hash; } }

		public int shortNameHash { get { return nameHash; } }
	}

	public class AnimatorControllerParameter
	{
		public string name { get; set; }

		public int nameHash { get { return Animator.StringToHash(name); } }
	}

	public class RuntimeAnimatorController : Object
	{
		// The clips of the controller's states, each named as its state.
		public AnimationClip[] animationClips { get; set; } = new AnimationClip[0];
	}

	// No state graph: a Play enters the state of that name; a trigger plays its state once, for one
	// second, over the played one, which then goes on.
	public class Animator : Behaviour
	{
		readonly Dictionary<string, object> m_Params = new Dictionary<string, object>();

		string m_State = "Idle";

		// The state's hash: of its name, or the hash it was entered by.
		int m_Hash = StringToHash("Idle");

		// The state a trigger plays, while it lasts.
		string m_Shot;

		int m_ShotHash;

		float m_ShotStart = -1f;

		float m_Start;

		public float speed { get; set; } = 1f;

		public RuntimeAnimatorController runtimeAnimatorController { get; set; }

		/// <summary>
		/// string.GetHashCode can differ between processes on runtimes that randomize string
		/// hashing, so these ids, unlike Unity's, should not be stored or compared across runs.
		/// </summary>
		public static int StringToHash(string name) { return name.GetHashCode(); }

		public void Play(string state) { Play(state, -1, 0f); }

		public void Play(string state, int layer) { Play(state, layer, 0f); }

		public void Play(string state, int layer, float normalizedTime)
		{
			Enter(state, StringToHash(state), normalizedTime);
		}

		public void Play(int stateHash)
		{
			Enter(stateHash.ToString(), stateHash, 0f);
		}

		void Enter(string state, int hash, float normalizedTime)
		{
			m_State = state;
			m_Hash = hash;
			m_Start = Time.time - normalizedTime;
			m_ShotStart = -1f;
			Begin(hash);
		}

		// The clip that the entered state plays, while it has events to fire.
		static readonly List<Animator> s_Playing = new List<Animator>();

		AnimationClip m_Clip;

		float m_ClipTime;

		int m_NextEvent;

		void Begin(int hash)
		{
			// A state played again while its clip runs goes on from where it is.
			if (m_Clip != null && StringToHash(m_Clip.name) == hash && s_Playing.Contains(this))
				return;
			m_Clip = null;
			if (runtimeAnimatorController != null)
				foreach (AnimationClip c in runtimeAnimatorController.animationClips)
					if (StringToHash(c.name) == hash)
						m_Clip = c;
			m_ClipTime = 0f;
			m_NextEvent = 0;
			if (m_Clip == null || m_Clip.events.Length == 0)
				s_Playing.Remove(this);
			else if (!s_Playing.Contains(this))
				s_Playing.Add(this);
		}

		// The engine's animation step: each playing clip moves on by the frame's time at the
		// animator's speed and sends its events that it reaches to its object's scripts, each with
		// the parameter that the receiving method takes.
		internal static void StepEvents()
		{
			foreach (Animator a in s_Playing.ToArray())
			{
				if (!a || !a.gameObject.activeInHierarchy || !a.enabled)
				{
					if (!a)
						s_Playing.Remove(a);
					continue;
				}
				a.m_ClipTime += Time.deltaTime * a.speed;
				while (a.m_Clip != null && a.m_NextEvent < a.m_Clip.events.Length && a.m_Clip.events[a.m_NextEvent].time <= a.m_ClipTime)
					Send(a.gameObject, a.m_Clip.events[a.m_NextEvent++]);
				if (a.m_Clip == null || a.m_NextEvent >= a.m_Clip.events.Length)
					s_Playing.Remove(a);
			}
		}

		// An animation event's message to the object's scripts, as the receiving method takes it.
		internal static void Send(GameObject go, AnimationEvent e)
		{
			foreach (Component c in go.m_Components.ToArray())
			{
				MonoBehaviour b = c as MonoBehaviour;
				System.Reflection.MethodInfo m = b == null || b.m_Destroyed ? null : Messages.Find(b.GetType(), e.functionName);
				if (m == null)
					continue;
				System.Reflection.ParameterInfo[] ps = m.GetParameters();
				Type t = ps.Length == 1 ? ps[0].ParameterType : null;
				object arg = t == typeof(int) ? e.intParameter : t == typeof(float) ? e.floatParameter : t == typeof(string) ? e.stringParameter : t == typeof(AnimationEvent) ? e : (object)e.objectReferenceParameter;
				Messages.Call(b, e.functionName, arg);
			}
		}

		/// <summary>
		/// The duration is ignored: the state is entered at once, with none of Unity's blending.
		/// </summary>
		public void CrossFade(string state, float duration) { Play(state); }

		public void SetTrigger(int id)
		{
			m_Params[id.ToString()] = true;
			Shot(id.ToString(), id);
		}

		void Shot(string name, int hash)
		{
			m_Shot = name;
			m_ShotHash = hash;
			m_ShotStart = Time.time;
			Begin(hash);
		}

		public void ResetTrigger(int id)
		{
			foreach (string name in new List<string>(m_Params.Keys))
				if (StringToHash(name) == id)
					m_Params[name] = false;
		}

		/// <summary>
		/// Lists only the names set or triggered so far, where Unity lists the controller's
		/// declared parameters.
		/// </summary>
		public AnimatorControllerParameter[] parameters
		{
			get
			{
				List<AnimatorControllerParameter> ps = new List<AnimatorControllerParameter>();
				foreach (string name in m_Params.Keys)
					ps.Add(new AnimatorControllerParameter { name = name });
				return ps.ToArray();
			}
		}

		public void SetBool(string name, bool value) { m_Params[name] = value; }

		public void SetBool(int id, bool value) { m_Params[id.ToString()] = value; }

		public bool GetBool(string name) { object v; return m_Params.TryGetValue(name, out v) && v is bool b && b; }

		public void SetFloat(string name, float value) { m_Params[name] = value; }

		public void SetFloat(int id, float value) { m_Params[id.ToString()] = value; }

		public float GetFloat(int id) { object v; return m_Params.TryGetValue(id.ToString(), out v) && v is float f ? f : 0f; }

		public void SetInteger(int id, int value) { m_Params[id.ToString()] = value; }

		public bool GetBool(int id) { return GetBool(id.ToString()); }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			if (m_ShotStart >= 0f && (Time.time - m_ShotStart) * speed < 1f)
				return new AnimatorStateInfo { m_Hash = m_ShotHash };
			return new AnimatorStateInfo { m_Hash = m_Hash };
		}

		public void Rebind() { }
	}

	public class ParticleSystem : Component
	{
		public float duration { get; set; } = 1f;

		public bool loop { get; set; }

		public Color startColor { get; set; } = Color.white;

		public void Play() { }

		public void Play(bool withChildren) { }

		public void Stop(bool withChildren) { }
	}

	public class AssetBundle : Object
	{
		readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();

		public Object mainAsset { get; set; }

		public T LoadAsset<T>(string name) where T : Object { return (T)LoadAsset(name, typeof(T)); }

		public Object LoadAsset(string name, Type type)
		{
			Object o;
			if (!m_Assets.TryGetValue(name, out o))
				m_Assets[name] = o = Resources.Load(name, type);
			return o;
		}

		public AssetBundleRequest LoadAsync(string name, Type type)
		{
			return new AssetBundleRequest { asset = LoadAsset(name, type), m_Progress = 1f, m_Done = true };
		}

		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return LoadAsync(name, typeof(T)); }

		public Object[] LoadAllAssets()
		{
			List<Object> all = new List<Object>(m_Assets.Values);
			if (mainAsset != null && !all.Contains(mainAsset))
				all.Insert(0, mainAsset);
			return all.ToArray();
		}

		/// <summary>
		/// The argument is ignored and only the cache is cleared, where Unity, given true, also
		/// destroys the objects loaded from the bundle.
		/// </summary>
		public void Unload(bool unloadAllLoadedObjects) { m_Assets.Clear(); }

		/// <summary>
		/// The bytes are ignored, and an empty bundle comes back.
		/// </summary>
		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle(); }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	// A download over HTTP (or a file: URL) on a worker; isDone once it has come.
	public class WWW : CustomYieldInstruction, IDisposable
	{
		static readonly HttpClient s_Client = new HttpClient();

		static readonly List<Task> s_Pending = new List<Task>();

		// The device's network answers within a frame: the frame loop waits for downloads in flight.
		internal static void WaitPending()
		{
			Task[] pending;
			lock (s_Pending)
			{
				pending = s_Pending.ToArray();
				s_Pending.Clear();
			}
			if (pending.Length > 0)
				Task.WaitAll(pending, 30000);
		}

		readonly Task m_Task;

		byte[] m_Bytes = new byte[0];

		AssetBundle m_Bundle;

		public string url { get; private set; }

		public string error { get; private set; }

		public WWW(string url) : this(url, (byte[])null, null) { }

		/// <summary>
		/// headers is never used, where Unity sends them with the request.
		/// </summary>
		public WWW(string url, byte[] postData, Dictionary<string, string> headers)
		{
			this.url = url;
			m_Task = Task.Run(async () =>
			{
				try
				{
					if (url.StartsWith("file://"))
						m_Bytes = File.ReadAllBytes(url.Substring(7));
					else
					{
						HttpResponseMessage res = postData == null ? await s_Client.GetAsync(url) : await s_Client.PostAsync(url, new ByteArrayContent(postData));
						m_Bytes = await res.Content.ReadAsByteArrayAsync();
						if (!res.IsSuccessStatusCode)
							error = ((int)res.StatusCode) + " " + res.ReasonPhrase;
					}
				}
				catch (Exception e)
				{
					error = e.Message;
				}
			});
			lock (s_Pending)
				s_Pending.Add(m_Task);
		}

		public override bool keepWaiting { get { return !isDone; } }

		public bool isDone { get { return m_Task.IsCompleted; } }

		public byte[] bytes { get { return m_Bytes; } }

		public string text { get { return System.Text.Encoding.UTF8.GetString(m_Bytes); } }

		/// <summary>
		/// Unity builds the bundle from the downloaded bytes; this one is empty and named after the
		/// URL's file name.
		/// </summary>
		public AssetBundle assetBundle { get { return m_Bundle ?? (m_Bundle = new AssetBundle { name = Path.GetFileName(url) }); } }

		/// <summary>
		/// version is ignored and nothing is cached, so each call downloads anew.
		/// </summary>
		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public void Dispose() { }
	}

	public enum LightmapsMode { NonDirectional = 0, Directional = 2 }

	public class LightmapData
	{
		public Texture2D lightmapFar { get; set; }
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];

		public static LightmapsMode lightmapsMode { get; set; }
	}

	// The immediate-mode GUI: scripts draw its controls in OnGUI each frame (top-left origin); a button
	// answers true in the frame that a press begun on it is let go on it. The buttons of the last frame
	// are kept for the host's screen, which can tap one by its caption.
	public static class GUI
	{
		public static readonly List<KeyValuePair<string, Rect>> Buttons = new List<KeyValuePair<string, Rect>>();

		static readonly List<KeyValuePair<string, Rect>> s_Drawing = new List<KeyValuePair<string, Rect>>();

		static string s_Pressed;

		public static bool Button(Rect position, string text)
		{
			s_Drawing.Add(new KeyValuePair<string, Rect>(text, position));
			Vector2 at = new Vector2(Input.mousePosition.x, Screen.height - Input.mousePosition.y);
			if (Input.GetMouseButtonDown(0) && position.Contains(at))
				s_Pressed = text;
			return Input.GetMouseButtonUp(0) && s_Pressed == text && position.Contains(at);
		}

		internal static void EndFrame()
		{
			if (Input.GetMouseButtonUp(0))
				s_Pressed = null;
			Buttons.Clear();
			Buttons.AddRange(s_Drawing);
			s_Drawing.Clear();
		}

		// A tap on the middle of the button drawn last frame with this caption; false if none.
		public static bool Tap(string text)
		{
			int i = Buttons.FindIndex(b => b.Key == text);
			if (i < 0)
				return false;
			Vector2 c = Buttons[i].Value.center;
			Input.QueueTap(new Vector2(c.x, Screen.height - c.y));
			return true;
		}
	}

	public static class GeometryUtility
	{
		// The six planes of the camera's view: left, right, bottom, top, near, far (normals inward).
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
			// Always a perspective frustum: orthographic is not read here, unlike Unity.
			float h = Mathf.Tan(camera.fieldOfView * 0.5f * Mathf.Deg2Rad);
			float w = h * camera.aspect;
			Vector3 p = t.position;
			return new[]
			{
				new Plane(t.TransformDirection(new Vector3(1f, 0f, w).normalized), p),
				new Plane(t.TransformDirection(new Vector3(-1f, 0f, w).normalized), p),
				new Plane(t.TransformDirection(new Vector3(0f, 1f, h).normalized), p),
				new Plane(t.TransformDirection(new Vector3(0f, -1f, h).normalized), p),
				new Plane(t.forward, p + t.forward * camera.nearClipPlane),
				new Plane(-t.forward, p + t.forward * camera.farClipPlane)
			};
		}

		// Whether the box is inside or crosses every plane.
		public static bool TestPlanesAABB(Plane[] planes, Bounds bounds)
		{
			foreach (Plane plane in planes)
			{
				Vector3 n = plane.normal;
				Vector3 far = bounds.center + new Vector3(n.x >= 0f ? bounds.extents.x : -bounds.extents.x, n.y >= 0f ? bounds.extents.y : -bounds.extents.y, n.z >= 0f ? bounds.extents.z : -bounds.extents.z);
				if (plane.GetDistanceToPoint(far) < 0f)
					return false;
			}
			return true;
		}
	}

	// The engine's peer networking: only the device's own address and a connection attempt.
	public struct NetworkPlayer
	{
		public string externalIP { get { return Environment.GetEnvironmentVariable("GAME_EXTERNAL_IP") ?? "127.0.0.1"; } }

		public string ipAddress { get { return "127.0.0.1"; } }
	}

	public enum NetworkConnectionError { NoError = 0, ConnectionFailed = 15 }

	public static class Network
	{
		public static NetworkPlayer player { get { return new NetworkPlayer(); } }

		/// <summary>
		/// Always fails and never uses the address, unlike Unity, which tries to connect.
		/// </summary>
		public static NetworkConnectionError Connect(string address) { return NetworkConnectionError.ConnectionFailed; }

		public static void Disconnect() { }
	}
}
