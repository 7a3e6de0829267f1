// Stand-in for the game engine's built-in components and assets: renderers, camera, light, audio,
// animation, particles, textures, materials, meshes, asset bundles and WWW. Nothing is drawn or
// played; each keeps the state that scripts set and read (a sound "plays" for its clip's length).
using System;
using System.Collections;
using System.Collections.Generic;
using System.IO;
using System.Net.Http;
using System.Threading.Tasks;

namespace UnityEngine
{
	public class ScriptableObject : Object
	{
		public static T CreateInstance<T>() where T : ScriptableObject
		{
			return (T)Activator.CreateInstance(typeof(T), true);
		}

		public static ScriptableObject CreateInstance(Type type)
		{
			return (ScriptableObject)Activator.CreateInstance(type, true);
		}
	}

	public class Texture : Object
	{
		public int width { get; set; } = 1;

		public int height { get; set; } = 1;

		public FilterMode filterMode { get; set; }

		public TextureWrapMode wrapMode { get; set; }
	}

	public enum FilterMode { Point, Bilinear, Trilinear }

	public enum TextureWrapMode { Repeat, Clamp }

	public enum TextureFormat { Alpha8 = 1, ARGB4444 = 2, RGB24 = 3, RGBA32 = 4, ARGB32 = 5 }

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

		public Texture2D(int width, int height, TextureFormat format, bool mipmap) : this(width, height) { }

		public Color GetPixel(int x, int y) { return m_Pixels[Mathf.Clamp(y, 0, height - 1) * width + Mathf.Clamp(x, 0, width - 1)]; }

		public void SetPixel(int x, int y, Color c) { m_Pixels[y * width + x] = c; }

		public Color[] GetPixels() { return (Color[])m_Pixels.Clone(); }

		public void SetPixels(Color[] colors) { m_Pixels = (Color[])colors.Clone(); }

		public void Apply() { }

		public void Apply(bool updateMipmaps) { }

		public bool LoadImage(byte[] data) { return data != null && data.Length > 0; }

		public byte[] EncodeToPNG() { return new byte[0]; }

		public void ReadPixels(Rect source, int destX, int destY) { }

		public void Resize(int w, int h) { width = w; height = h; m_Pixels = new Color[w * h]; }
	}

	public class RenderTexture : Texture
	{
		public RenderTexture(int width, int height, int depth) { this.width = width; this.height = height; }

		public static RenderTexture active { get; set; }
	}

	public class Sprite : Object
	{
		public Texture2D texture { get; set; }

		public Rect rect { get; set; }
	}

	public class Shader : Object
	{
		public static Shader Find(string name)
		{
			return new Shader { name = name };
		}

		public static int PropertyToID(string name) { return name.GetHashCode(); }
	}

	public class Material : Object
	{
		readonly Dictionary<string, object> m_Props = new Dictionary<string, object>();

		public Material() { }

		public Material(Shader shader) { this.shader = shader; }

		public Material(Material source) { shader = source.shader; color = source.color; mainTexture = source.mainTexture; }

		public Shader shader { get; set; }

		public Color color { get; set; } = Color.white;

		public Texture mainTexture { get; set; }

		public Vector2 mainTextureOffset { get; set; }

		public Vector2 mainTextureScale { get; set; } = Vector2.one;

		public int renderQueue { get; set; }

		public void SetColor(string name, Color c) { m_Props[name] = c; }

		public Color GetColor(string name) { object v; return m_Props.TryGetValue(name, out v) ? (Color)v : Color.white; }

		public void SetFloat(string name, float f) { m_Props[name] = f; }

		public float GetFloat(string name) { object v; return m_Props.TryGetValue(name, out v) ? (float)v : 0f; }

		public void SetTexture(string name, Texture t) { m_Props[name] = t; }

		public Texture GetTexture(string name) { object v; return m_Props.TryGetValue(name, out v) ? (Texture)v : null; }

		public void SetTextureOffset(string name, Vector2 offset) { m_Props[name + "_offset"] = offset; }

		public Vector2 GetTextureOffset(string name) { object v; return m_Props.TryGetValue(name + "_offset", out v) ? (Vector2)v : Vector2.zero; }

		public void SetVector(string name, Vector4 v) { m_Props[name] = v; }

		public bool HasProperty(string name) { return true; }
	}

	public class Mesh : Object
	{
		public Vector3[] vertices { get; set; } = new Vector3[0];

		public int[] triangles { get; set; } = new int[0];

		public Vector2[] uv { get; set; } = new Vector2[0];

		public Vector3[] normals { get; set; } = new Vector3[0];

		public Color[] colors { get; set; } = new Color[0];

		public Bounds bounds { get; set; } = new Bounds(Vector3.zero, Vector3.one);

		public void Clear() { vertices = new Vector3[0]; triangles = new int[0]; uv = new Vector2[0]; }

		public void RecalculateNormals() { }

		public void RecalculateBounds()
		{
			if (vertices.Length == 0)
				return;
			Bounds b = new Bounds(vertices[0], Vector3.zero);
			foreach (Vector3 v in vertices)
				b.Encapsulate(v);
			bounds = b;
		}
	}

	public class Font : Object
	{
	}

	public class AudioClip : Object
	{
		public float length { get; set; } = 1f;

		public int samples { get { return (int)(length * 44100); } }

		public int frequency { get { return 44100; } }
	}

	public class AnimationClip : Object
	{
		public float length { get; set; } = 1f;

		public WrapMode wrapMode { get; set; }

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

	public enum WrapMode { Default = 0, Once = 1, Clamp = 1, Loop = 2, PingPong = 4, ClampForever = 8 }

	public class MeshFilter : Component
	{
		public Mesh mesh { get; set; } = new Mesh();

		public Mesh sharedMesh { get { return mesh; } set { mesh = value; } }
	}

	public class Renderer : Component
	{
		Material m_Material;

		Material[] m_Materials;

		public bool enabled { get; set; } = true;

		public bool isVisible { get { return enabled && gameObject.activeInHierarchy; } }

		public Material material
		{
			get { return m_Material ?? (m_Material = new Material { name = name }); }
			set { m_Material = value; }
		}

		public Material sharedMaterial
		{
			get { return material; }
			set { material = value; }
		}

		public Material[] materials
		{
			get { return m_Materials ?? (m_Materials = new[] { material }); }
			set { m_Materials = value; }
		}

		public Material[] sharedMaterials
		{
			get { return materials; }
			set { materials = value; }
		}

		public UnityEngine.Rendering.ShadowCastingMode shadowCastingMode { get; set; } = UnityEngine.Rendering.ShadowCastingMode.On;

		public bool castShadows { get; set; }

		public bool receiveShadows { get; set; }

		public int lightmapIndex { get; set; } = -1;

		public Vector4 lightmapScaleOffset { get; set; }

		public int sortingOrder { get; set; }

		public Bounds bounds { get { return new Bounds(transform.position, transform.lossyScale); } }
	}

	public class MeshRenderer : Renderer
	{
	}

	public class SkinnedMeshRenderer : Renderer
	{
		public Mesh sharedMesh { get; set; } = new Mesh();

		public Transform[] bones { get; set; } = new Transform[0];

		public Transform rootBone { get; set; }
	}

	public class LineRenderer : Renderer
	{
		public void SetPosition(int index, Vector3 position) { }

		public void SetVertexCount(int count) { }

		public void SetWidth(float start, float end) { }
	}

	public class TrailRenderer : Renderer
	{
		public float time { get; set; }
	}

	public enum CameraClearFlags { Skybox = 1, SolidColor = 2, Depth = 3, Nothing = 4 }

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

		public static Camera current { get { return main; } }

		public static Camera[] allCameras { get { return s_All.FindAll(c => !c.m_Destroyed && c.isActiveAndEnabled).ToArray(); } }

		public float fieldOfView { get; set; } = 60f;

		public float nearClipPlane { get; set; } = 0.3f;

		public float farClipPlane { get; set; } = 1000f;

		public float orthographicSize { get; set; } = 5f;

		public bool orthographic { get; set; }

		public float depth { get; set; }

		public float aspect { get { return (float)Screen.width / Screen.height; } }

		public int cullingMask { get; set; } = -1;

		public Color backgroundColor { get; set; }

		public CameraClearFlags clearFlags { get; set; }

		public Rect rect { get; set; } = new Rect(0f, 0f, 1f, 1f);

		public RenderTexture targetTexture { get; set; }

		public int pixelWidth { get { return Screen.width; } }

		public int pixelHeight { get { return Screen.height; } }

		public Vector3 WorldToScreenPoint(Vector3 p)
		{
			return ViewportToScreenPoint(WorldToViewportPoint(p));
		}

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

		public Vector3 ViewportToScreenPoint(Vector3 v)
		{
			return new Vector3(v.x * Screen.width, v.y * Screen.height, v.z);
		}

		public Ray ScreenPointToRay(Vector3 p)
		{
			Vector3 far = ScreenToWorldPoint(new Vector3(p.x, p.y, 1f));
			return new Ray(transform.position, far - transform.position);
		}

		public Ray ViewportPointToRay(Vector3 v)
		{
			return ScreenPointToRay(ViewportToScreenPoint(v));
		}

		public void Render() { }
	}

	public enum LightType { Spot, Directional, Point }

	public class Light : Behaviour
	{
		public Color color { get; set; } = Color.white;

		public float intensity { get; set; } = 1f;

		public float range { get; set; } = 10f;

		public float shadowStrength { get; set; } = 1f;

		public LightType type { get; set; }

		public int cullingMask { get; set; } = -1;
	}

	public class AudioListener : Behaviour
	{
		public static float volume { get; set; } = 1f;

		public static bool pause { get; set; }
	}

	public enum AudioRolloffMode { Logarithmic = 0, Linear = 1, Custom = 2 }

	public class AudioSource : Behaviour
	{
		float m_StartedAt = -1f;

		public AudioClip clip { get; set; }

		public float volume { get; set; } = 1f;

		public float pitch { get; set; } = 1f;

		public bool loop { get; set; }

		public bool mute { get; set; }

		public bool playOnAwake { get; set; }

		public float time { get; set; }

		public int priority { get; set; }

		public bool ignoreListenerVolume { get; set; }

		public bool isPlaying
		{
			get { return m_StartedAt >= 0f && (loop || clip == null || Time.time - m_StartedAt < clip.length); }
		}

		public void Play()
		{
			m_StartedAt = Time.time;
			Debug.Log("[audio] play " + (clip == null ? "(no clip)" : clip.name) + " on " + gameObject.name);
		}

		public void Play(ulong delay) { Play(); }

		public void PlayDelayed(float delay) { Play(); }

		public AudioRolloffMode rolloffMode { get; set; }

		public float minDistance { get; set; } = 1f;

		public float maxDistance { get; set; } = 500f;

		public void PlayOneShot(AudioClip c)
		{
			Debug.Log("[audio] play " + (c == null ? "(no clip)" : c.name) + " on " + gameObject.name);
		}

		public void PlayOneShot(AudioClip c, float volumeScale) { PlayOneShot(c); }

		public void Stop() { m_StartedAt = -1f; }

		public void Pause() { m_StartedAt = -1f; }

		public void UnPause() { m_StartedAt = Time.time; }

		public static void PlayClipAtPoint(AudioClip c, Vector3 position)
		{
			Debug.Log("[audio] play " + (c == null ? "(no clip)" : c.name));
		}
	}

	public class AnimationState
	{
		internal float m_Start;

		public string name { get; internal set; }

		public AnimationClip clip { get; internal set; }

		public float speed { get; set; } = 1f;

		public float weight { get; set; }

		public bool enabled { get; set; }

		public WrapMode wrapMode { get; set; }

		public int layer { get; set; }

		public float length { get { return clip == null ? 1f : clip.length; } }

		public float time
		{
			get { return (Time.time - m_Start) * speed; }
			set { m_Start = Time.time - value / (speed == 0f ? 1f : speed); }
		}

		public float normalizedTime
		{
			get { return time / length; }
			set { time = value * length; }
		}
	}

	public enum PlayMode { StopSameLayer = 0, StopAll = 4 }

	public enum QueueMode { CompleteOthers = 0, PlayNow = 2 }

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
				if (!m_States.TryGetValue(name, out s))
					m_States[name] = s = new AnimationState { name = name, clip = new AnimationClip { name = name } };
				return s;
			}
		}

		public bool isPlaying
		{
			get { return m_Playing != null && (m_Playing.wrapMode == WrapMode.Loop || wrapMode == WrapMode.Loop || m_Playing.time < m_Playing.length); }
		}

		public bool IsPlaying(string name)
		{
			return isPlaying && m_Playing.name == name;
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

		public bool Play(string name, PlayMode mode) { return Play(name); }

		public bool Play(PlayMode mode) { return Play(); }

		public void CrossFade(string name) { Play(name); }

		public void CrossFade(string name, float fadeLength) { Play(name); }

		public void CrossFade(string name, float fadeLength, PlayMode mode) { Play(name); }

		public AnimationState PlayQueued(string name) { Play(name); return m_Playing; }

		public AnimationState PlayQueued(string name, QueueMode queue) { Play(name); return m_Playing; }

		public AnimationState CrossFadeQueued(string name, float fadeLength, QueueMode queue) { Play(name); return m_Playing; }

		public void Stop() { m_Playing = null; }

		public void Stop(string name) { if (m_Playing != null && m_Playing.name == name) m_Playing = null; }

		public void Sample() { }

		public void Blend(string name) { }

		public void Blend(string name, float targetWeight, float fadeLength) { }

		public void AddClip(AnimationClip c, string name) { this[name].clip = c; }

		public AnimationClip GetClip(string name) { return this[name].clip; }

		public int GetClipCount() { return m_States.Count; }

		public IEnumerator GetEnumerator() { return new List<AnimationState>(m_States.Values).GetEnumerator(); }
	}

	public struct AnimatorStateInfo
	{
		internal string m_Name;

		internal int m_Hash;

		internal float m_Normalized;

		internal float m_Length;

		public bool IsName(string name)
		{
			return m_Name == name || (m_Name != null && name.EndsWith("." + m_Name)) || Animator.StringToHash(name) == m_Hash;
		}

		public float normalizedTime { get { return m_Normalized; } }

		public float length { get { return m_Length; } }

		public int nameHash { get { return m_Hash; } }

		public int fullPathHash { get { return nameHash; } }

		public int shortNameHash { get { return nameHash; } }

		public bool loop { get { return false; } }

		public bool IsTag(string tag) { return false; }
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

		public bool applyRootMotion { get; set; }

		public Avatar avatar { get; set; }

		public bool isInitialized { get { return true; } }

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

		public void CrossFade(string state, float duration) { Play(state); }

		public void CrossFade(string state, float duration, int layer) { Play(state); }

		public void CrossFade(string state, float duration, int layer, float normalizedTime) { Play(state, layer, normalizedTime); }

		public void SetTrigger(string name) { m_Params[name] = true; Shot(name, StringToHash(name)); }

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

		public void ResetTrigger(string name) { m_Params[name] = false; }

		public void ResetTrigger(int id)
		{
			foreach (string name in new List<string>(m_Params.Keys))
				if (StringToHash(name) == id)
					m_Params[name] = false;
		}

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

		public float GetFloat(string name) { object v; return m_Params.TryGetValue(name, out v) && v is float f ? f : 0f; }

		public void SetInteger(string name, int value) { m_Params[name] = value; }

		public void SetInteger(int id, int value) { m_Params[id.ToString()] = value; }

		public bool GetBool(int id) { return GetBool(id.ToString()); }

		public int GetInteger(string name) { object v; return m_Params.TryGetValue(name, out v) && v is int i ? i : 0; }

		public AnimatorStateInfo GetCurrentAnimatorStateInfo(int layer)
		{
			if (m_ShotStart >= 0f && (Time.time - m_ShotStart) * speed < 1f)
				return new AnimatorStateInfo { m_Name = m_Shot, m_Hash = m_ShotHash, m_Normalized = (Time.time - m_ShotStart) * speed, m_Length = 1f };
			return new AnimatorStateInfo { m_Name = m_State, m_Hash = m_Hash, m_Normalized = (Time.time - m_Start) * speed, m_Length = 1f };
		}

		public AnimatorStateInfo GetNextAnimatorStateInfo(int layer) { return GetCurrentAnimatorStateInfo(layer); }

		public bool IsInTransition(int layer) { return false; }

		public void Rebind() { }

		public void Update(float deltaTime) { }
	}

	public class Avatar : Object
	{
	}

	public class ParticleSystem : Component
	{
		bool m_Playing;

		public struct MainModule
		{
			internal ParticleSystem m_Owner;

			public float duration { get { return m_Owner.duration; } set { m_Owner.duration = value; } }

			public bool loop { get { return m_Owner.loop; } set { m_Owner.loop = value; } }

			public float simulationSpeed { get; set; }

			public MinMaxGradient startColor { get { return m_Owner.startColor; } set { m_Owner.startColor = value.color; } }

			public MinMaxCurve startSize { get { return m_Owner.startSize; } set { m_Owner.startSize = value.constant; } }

			public MinMaxCurve startSpeed { get { return m_Owner.startSpeed; } set { m_Owner.startSpeed = value.constant; } }

			public MinMaxCurve startLifetime { get { return m_Owner.startLifetime; } set { m_Owner.startLifetime = value.constant; } }
		}

		public struct MinMaxCurve
		{
			public float constant;

			public MinMaxCurve(float c) { constant = c; }

			public static implicit operator MinMaxCurve(float c) { return new MinMaxCurve(c); }
		}

		public struct MinMaxGradient
		{
			public Color color;

			public MinMaxGradient(Color c) { color = c; }

			public static implicit operator MinMaxGradient(Color c) { return new MinMaxGradient(c); }
		}

		public MainModule main { get { return new MainModule { m_Owner = this }; } }

		public float duration { get; set; } = 1f;

		public bool loop { get; set; }

		public Color startColor { get; set; } = Color.white;

		public float startSize { get; set; } = 1f;

		public float startSpeed { get; set; } = 1f;

		public float startLifetime { get; set; } = 1f;

		public float playbackSpeed { get; set; } = 1f;

		public float emissionRate { get; set; }

		public bool enableEmission { get; set; } = true;

		public float time { get; set; }

		public bool isPlaying { get { return m_Playing; } }

		public bool isStopped { get { return !m_Playing; } }

		public int particleCount { get { return 0; } }

		public void Play() { m_Playing = true; }

		public void Play(bool withChildren) { m_Playing = true; }

		public void Stop() { m_Playing = false; }

		public void Stop(bool withChildren) { m_Playing = false; }

		public void Pause() { m_Playing = false; }

		public void Clear() { }

		public void Clear(bool withChildren) { }

		public void Emit(int count) { }

		public void Simulate(float t) { }

		public bool IsAlive() { return m_Playing; }

		public bool IsAlive(bool withChildren) { return m_Playing; }
	}

	public class AssetBundle : Object
	{
		readonly Dictionary<string, Object> m_Assets = new Dictionary<string, Object>();

		public Object mainAsset { get; set; }

		public Object Load(string name) { return LoadAsset(name, typeof(Object)); }

		public Object Load(string name, Type type) { return LoadAsset(name, type); }

		public Object LoadAsset(string name) { return LoadAsset(name, typeof(Object)); }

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

		public AssetBundleRequest LoadAssetAsync(string name, Type type) { return LoadAsync(name, type); }

		public AssetBundleRequest LoadAssetAsync<T>(string name) where T : Object { return LoadAsync(name, typeof(T)); }

		public Object[] LoadAllAssets()
		{
			List<Object> all = new List<Object>(m_Assets.Values);
			if (mainAsset != null && !all.Contains(mainAsset))
				all.Insert(0, mainAsset);
			return all.ToArray();
		}

		public bool Contains(string name) { return true; }

		public string[] GetAllAssetNames() { return new List<string>(m_Assets.Keys).ToArray(); }

		public void Unload(bool unloadAllLoadedObjects) { m_Assets.Clear(); }

		public static AssetBundle LoadFromFile(string path) { return new AssetBundle { name = Path.GetFileName(path) }; }

		public static AssetBundle CreateFromMemoryImmediate(byte[] binary) { return new AssetBundle(); }
	}

	public class AssetBundleRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public class WWWForm
	{
		internal readonly Dictionary<string, string> m_Fields = new Dictionary<string, string>();

		public void AddField(string name, string value) { m_Fields[name] = value; }

		public void AddField(string name, int value) { m_Fields[name] = value.ToString(); }

		public void AddBinaryData(string name, byte[] contents) { m_Fields[name] = Convert.ToBase64String(contents); }

		public Dictionary<string, string> headers { get { return new Dictionary<string, string>(); } }

		public byte[] data { get { return new byte[0]; } }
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

		public WWW(string url, WWWForm form) : this(url, form.data, null) { }

		public WWW(string url, byte[] postData) : this(url, postData, null) { }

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

		public float progress { get { return isDone ? 1f : 0f; } }

		public byte[] bytes { get { return m_Bytes; } }

		public string text { get { return System.Text.Encoding.UTF8.GetString(m_Bytes); } }

		public Texture2D texture { get { return new Texture2D(); } }

		public AssetBundle assetBundle { get { return m_Bundle ?? (m_Bundle = new AssetBundle { name = Path.GetFileName(url) }); } }

		public AudioClip audioClip { get { return new AudioClip(); } }

		public static WWW LoadFromCacheOrDownload(string url, int version) { return new WWW(url); }

		public static WWW LoadFromCacheOrDownload(string url, int version, uint crc) { return new WWW(url); }

		public static string EscapeURL(string s) { return Uri.EscapeDataString(s); }

		public static string UnEscapeURL(string s) { return Uri.UnescapeDataString(s); }

		public void Dispose() { }
	}

	public static class Caching
	{
		public static bool ready { get { return true; } }

		public static bool CleanCache() { return true; }

		public static bool IsVersionCached(string url, int version) { return false; }
	}

	public enum LightmapsMode { NonDirectional = 0, CombinedDirectional = 1, SeparateDirectional = 2, Single = 0, Dual = 1, Directional = 2 }

	public class LightmapData
	{
		public Texture2D lightmapFar { get; set; }

		public Texture2D lightmapNear { get; set; }

		public Texture2D lightmapColor { get; set; }

		public Texture2D lightmapDir { get; set; }
	}

	public static class LightmapSettings
	{
		public static LightmapData[] lightmaps { get; set; } = new LightmapData[0];

		public static LightmapsMode lightmapsMode { get; set; }
	}

	public static class RenderSettings
	{
		public static bool fog { get; set; }

		public static Color fogColor { get; set; }

		public static Color ambientLight { get; set; }

		public static float fogDensity { get; set; }
	}

	public static class QualitySettings
	{
		public static int vSyncCount { get; set; }

		public static int antiAliasing { get; set; }

		public static int GetQualityLevel() { return 0; }

		public static void SetQualityLevel(int index) { }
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

		public static void Label(Rect position, string text) { }

		public static Color color { get; set; } = Color.white;
	}

	public static class GeometryUtility
	{
		// The six planes of the camera's view: left, right, bottom, top, near, far (normals inward).
		public static Plane[] CalculateFrustumPlanes(Camera camera)
		{
			Transform t = camera.transform;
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

	public static class Gizmos
	{
		public static Color color { get; set; }

		public static void DrawLine(Vector3 from, Vector3 to) { }

		public static void DrawWireSphere(Vector3 center, float radius) { }

		public static void DrawSphere(Vector3 center, float radius) { }

		public static void DrawWireCube(Vector3 center, Vector3 size) { }

		public static void DrawCube(Vector3 center, Vector3 size) { }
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

		public static NetworkConnectionError Connect(string address) { return NetworkConnectionError.ConnectionFailed; }

		public static NetworkConnectionError Connect(string ip, int port) { return NetworkConnectionError.ConnectionFailed; }

		public static NetworkConnectionError Connect(string ip, int port, string password) { return NetworkConnectionError.ConnectionFailed; }

		public static void Disconnect() { }

		public static void Disconnect(int timeout) { }
	}
}
