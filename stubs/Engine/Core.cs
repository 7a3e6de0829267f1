// Stand-in for the game engine's static services: Time, Debug (to standard output), Application,
// PlayerPrefs (kept in a file), SystemInfo and Screen (from settings), Resources (blank placeholders or
// the host's prefab list), and the script attributes.
using System;
using System.Collections.Generic;
using System.IO;
using System.Text;

namespace UnityEngine
{
	public static class Time
	{
		static float s_Time, s_Unscaled, s_Delta, s_UnscaledDelta;

		static int s_Frame;

		public static float timeScale { get; set; } = 1f;

		public static float fixedDeltaTime { get; set; } = 0.02f;

		/// <summary>
		/// Advance never reads this value, so deltaTime is not capped here as Unity caps it.
		/// </summary>
		public static float maximumDeltaTime { get; set; } = 0.3333333f;

		public static float time { get { return s_Time; } }

		public static float deltaTime { get { return s_Delta; } }

		/// <summary>
		/// Gives the raw frame step, not a smoothed value as in Unity.
		/// </summary>
		public static float smoothDeltaTime { get { return s_Delta; } }

		public static float unscaledDeltaTime { get { return s_UnscaledDelta; } }

		public static float unscaledTime { get { return s_Unscaled; } }

		/// <summary>
		/// Counts the simulated steps passed to Advance, not wall-clock time as Unity does.
		/// </summary>
		public static float realtimeSinceStartup { get { return s_Unscaled; } }

		public static int frameCount { get { return s_Frame; } }

		internal static void Advance(float step)
		{
			s_Frame++;
			s_UnscaledDelta = step;
			s_Unscaled += step;
			s_Delta = step * timeScale;
			s_Time += s_Delta;
		}

		internal static void Reset()
		{
			s_Time = s_Unscaled = s_Delta = s_UnscaledDelta = 0f;
			timeScale = 1f;
		}
	}

	public class MissingReferenceException : Exception
	{
		public MissingReferenceException() { }

		public MissingReferenceException(string message) : base(message) { }
	}

	public enum LogType { Error = 0, Warning = 2, Log = 3, Exception = 4 }

	public static class Debug
	{
		public static bool isDebugBuild { get { return true; } }

		static void Write(LogType type, object message)
		{
			string text = message == null ? "Null" : message.ToString();
			string prefix = type == LogType.Log ? "" : type == LogType.Warning ? "WARNING: " : type == LogType.Exception ? "EXCEPTION: " : "ERROR: ";
			lock (typeof(Debug))
				Console.Out.WriteLine(prefix + text);
			Application.Report(text, type);
		}

		public static void Log(object message) { Write(LogType.Log, message); }

		public static void LogWarning(object message) { Write(LogType.Warning, message); }

		public static void LogError(object message) { Write(LogType.Error, message); }

		public static void LogErrorFormat(string format, params object[] args) { Write(LogType.Error, string.Format(format, args)); }

		public static void LogException(Exception exception) { Write(LogType.Exception, exception); }

		public static void DrawLine(Vector3 start, Vector3 end, Color color) { }

		public static void DebugBreak() { }
	}

	public enum RuntimePlatform { OSXEditor = 0, OSXPlayer = 1, WindowsPlayer = 2, WindowsEditor = 7, IPhonePlayer = 8, Android = 11, LinuxPlayer = 13 }

	public enum SystemLanguage { Afrikaans, Arabic, Basque, Belarusian, Bulgarian, Catalan, Chinese, Czech, Danish, Dutch, English, Estonian, Faroese, Finnish, French, German, Greek, Hebrew, Icelandic = 19, Indonesian, Italian, Japanese, Korean, Latvian, Lithuanian, Norwegian, Polish, Portuguese, Romanian, Russian, SerboCroatian, Slovak, Slovenian, Spanish, Swedish, Thai, Turkish, Ukrainian, Vietnamese, ChineseSimplified, ChineseTraditional, Unknown, Hungarian = 18 }

	public delegate void LogCallback(string condition, string stackTrace, LogType type);

	public static class Application
	{
		static string s_DataPath;

		public static event LogCallback logMessageReceived;

		internal static void Report(string text, LogType type)
		{
			// The stack trace is always empty here, where Unity passes one.
			logMessageReceived?.Invoke(text, "", type);
		}

		internal static string Setting(string name, string fallback)
		{
			string v = Environment.GetEnvironmentVariable(name);
			return string.IsNullOrEmpty(v) ? fallback : v;
		}

		// The device's storage: the GAME_DATA_PATH setting, else PersistentData in the working folder.
		public static string persistentDataPath
		{
			get
			{
				if (s_DataPath == null)
					s_DataPath = Path.GetFullPath(Setting("GAME_DATA_PATH", "PersistentData"));
				Directory.CreateDirectory(s_DataPath);
				return s_DataPath;
			}
			set
			{
				s_DataPath = value;
				PlayerPrefs.Reload();
			}
		}

		public static string streamingAssetsPath { get { return Path.Combine(AppContext.BaseDirectory, "StreamingAssets"); } }

		public static RuntimePlatform platform
		{
			get { return (RuntimePlatform)Enum.Parse(typeof(RuntimePlatform), Setting("GAME_PLATFORM", "Android")); }
		}

		public static SystemLanguage systemLanguage
		{
			get { return (SystemLanguage)Enum.Parse(typeof(SystemLanguage), Setting("GAME_LANGUAGE", "English")); }
		}

		public static bool isEditor { get { return false; } }

		public static bool isPlaying { get { return true; } }

		public static string loadedLevelName { get { return Runtime.LoadedLevelName; } }

		public static bool isLoadingLevel { get; internal set; }

		public static void OpenURL(string url)
		{
			Debug.Log("[engine] open URL " + url);
		}

		public static void Quit()
		{
			Debug.Log("[engine] application quit");
			Runtime.QuitRequested = true;
		}

		static AsyncOperation Request(string name, bool additive, bool sync)
		{
			AsyncOperation op = new AsyncOperation { m_Scene = name, m_Additive = additive, m_Sync = sync };
			Runtime.RequestLoad(op);
			return op;
		}

		public static void LoadLevel(string name) { Request(name, false, true); }

		public static AsyncOperation LoadLevelAsync(string name) { return Request(name, false, false); }

		public static AsyncOperation LoadLevelAdditiveAsync(string name) { return Request(name, true, false); }
	}

	public static class PlayerPrefs
	{
		static Dictionary<string, string> s_Values;

		static string FilePath { get { return Path.Combine(Application.persistentDataPath, "PlayerPrefs.txt"); } }

		internal static void Reload()
		{
			s_Values = null;
		}

		static Dictionary<string, string> Values
		{
			get
			{
				if (s_Values != null)
					return s_Values;
				s_Values = new Dictionary<string, string>();
				if (File.Exists(FilePath))
				{
					foreach (string line in File.ReadAllLines(FilePath))
					{
						int tab = line.IndexOf('\t');
						if (tab > 0)
							s_Values[Unescape(line.Substring(0, tab))] = Unescape(line.Substring(tab + 1));
					}
				}
				return s_Values;
			}
		}

		static string Escape(string s) { return s.Replace("\\", "\\\\").Replace("\t", "\\t").Replace("\n", "\\n").Replace("\r", "\\r"); }

		static string Unescape(string s)
		{
			StringBuilder sb = new StringBuilder();
			for (int i = 0; i < s.Length; i++)
			{
				if (s[i] == '\\' && i + 1 < s.Length)
				{
					char c = s[++i];
					sb.Append(c == 't' ? '\t' : c == 'n' ? '\n' : c == 'r' ? '\r' : c);
				}
				else
					sb.Append(s[i]);
			}
			return sb.ToString();
		}

		public static void Save()
		{
			StringBuilder sb = new StringBuilder();
			foreach (KeyValuePair<string, string> kv in Values)
				sb.Append(Escape(kv.Key)).Append('\t').Append(Escape(kv.Value)).Append('\n');
			File.WriteAllText(FilePath, sb.ToString());
		}

		static void Set(string key, string value)
		{
			Values[key] = value;
			// Every change is written to the file at once, where Unity keeps changes in memory
			// until Save or quit.
			Save();
		}

		public static void SetInt(string key, int value) { Set(key, "i" + value); }

		public static void SetFloat(string key, float value) { Set(key, "f" + value.ToString("R", System.Globalization.CultureInfo.InvariantCulture)); }

		public static void SetString(string key, string value) { Set(key, "s" + value); }

		static string Get(string key, char type)
		{
			string v;
			return Values.TryGetValue(key, out v) && v.Length > 0 && v[0] == type ? v.Substring(1) : null;
		}

		public static int GetInt(string key) { return GetInt(key, 0); }

		public static int GetInt(string key, int defaultValue)
		{
			string v = Get(key, 'i');
			return v == null ? defaultValue : int.Parse(v);
		}

		public static float GetFloat(string key, float defaultValue)
		{
			string v = Get(key, 'f');
			return v == null ? defaultValue : float.Parse(v, System.Globalization.CultureInfo.InvariantCulture);
		}

		public static string GetString(string key) { return GetString(key, ""); }

		public static string GetString(string key, string defaultValue)
		{
			return Get(key, 's') ?? defaultValue;
		}

		public static bool HasKey(string key) { return Values.ContainsKey(key); }

		public static void DeleteKey(string key)
		{
			if (Values.Remove(key))
				Save();
		}

		public static void DeleteAll()
		{
			Values.Clear();
			Save();
		}
	}

	public static class SystemInfo
	{
		// The device's id: the GAME_DEVICE_ID setting.
		public static string deviceUniqueIdentifier
		{
			get { return Application.Setting("GAME_DEVICE_ID", "00000000-device-0001"); }
		}

		public static string deviceModel { get { return "Stand-in Device"; } }
	}

	public static class Screen
	{
		public static int width { get; set; } = 1280;

		public static int height { get; set; } = 720;

		public static float dpi { get { return 320f; } }
	}

	public static class Handheld
	{
		public static void Vibrate() { Debug.Log("[engine] vibrate"); }
	}

	public sealed class TextAsset : Object
	{
		public byte[] bytes { get; internal set; } = new byte[0];

		public string text { get { return Encoding.UTF8.GetString(bytes); } }

		public TextAsset() { }
	}

	public class ResourceRequest : AsyncOperation
	{
		public Object asset { get; internal set; }
	}

	public static class Resources
	{
		static readonly Dictionary<string, Object> s_Loaded = new Dictionary<string, Object>();

		// The folder of the shipped resources (text and data files): the GAME_RESOURCES setting, else
		// Resources beside the program.
		public static string Folder
		{
			get { return Application.Setting("GAME_RESOURCES", Path.Combine(AppContext.BaseDirectory, "Resources")); }
		}

		public static Object Load(string path)
		{
			return Load(path, typeof(Object));
		}

		public static Object Load(string path, Type type)
		{
			string key = path + "|" + type.FullName;
			Object o;
			if (s_Loaded.TryGetValue(key, out o) && o != null)
				return o;
			o = Runtime.ResourceBuilder?.Invoke(path, type);
			// If nothing is found, this stub still returns a blank GameObject or a new instance of
			// a non-abstract type, where Unity returns null; null comes only for a missing
			// TextAsset or an abstract type.
			if (o == null)
			{
				string file = null;
				foreach (string ext in new[] { ".txt", ".bytes", ".json", ".csv", ".xml", "" })
				{
					string f = Path.Combine(Folder, path + ext);
					if (File.Exists(f))
					{
						file = f;
						break;
					}
				}
				if (file != null && (type == typeof(Object) || type == typeof(TextAsset)))
					o = new TextAsset { bytes = File.ReadAllBytes(file) };
				else if (type == typeof(TextAsset))
					return null;
				else if (type == typeof(Object) || type == typeof(GameObject))
					o = new GameObject(Path.GetFileName(path), true);
				else if (!type.IsAbstract)
					o = (Object)Activator.CreateInstance(type, true);
				else
					return null;
			}
			o.name = Path.GetFileName(path);
			s_Loaded[key] = o;
			return o;
		}

		public static ResourceRequest LoadAsync<T>(string path) where T : Object
		{
			return LoadAsync(path, typeof(T));
		}

		public static ResourceRequest LoadAsync(string path, Type type)
		{
			// Loads at once and returns an operation that is already done, unlike Unity, which
			// finishes the load over later frames.
			return new ResourceRequest { asset = Load(path, type), m_Progress = 1f, m_Done = true };
		}

		public static AsyncOperation UnloadUnusedAssets()
		{
			// Unloads nothing, and the cache of loaded assets is kept.
			return new AsyncOperation { m_Progress = 1f, m_Done = true };
		}
	}

	[AttributeUsage(AttributeTargets.Field | AttributeTargets.Property)]
	public sealed class SerializeField : Attribute { }

	[AttributeUsage(AttributeTargets.All)]
	public sealed class HideInInspector : Attribute { }

	[AttributeUsage(AttributeTargets.Class, AllowMultiple = true)]
	public sealed class RequireComponent : Attribute
	{
		/// <summary>
		/// The type is dropped, so nothing adds the required component as Unity does.
		/// </summary>
		public RequireComponent(Type requiredComponent) { }
	}

	[AttributeUsage(AttributeTargets.Class)]
	public sealed class ExecuteInEditMode : Attribute { }
}
