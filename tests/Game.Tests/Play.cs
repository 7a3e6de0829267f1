using System;
using System.IO;
using System.Reflection;
using System.Runtime.Loader;
using System.Text;

// One start of the game as the host runs it (host/GameHost.cs: its scenes and frame loop), loaded in
// its own load context so that a start begins with the game's statics fresh, as a new process would.
// The device's storage is the given folder; the game talks to the given server.
public sealed class Play : IDisposable
{
	static readonly string[] Own = { "GameHost", "Assembly-CSharp", "UnityEngine", "Services" };

	readonly AssemblyLoadContext m_Context;

	readonly object m_Host;

	readonly Type m_HostType;

	readonly StringBuilder m_Log = new StringBuilder();

	public Play(string dataPath, string serverUrl)
	{
		Environment.SetEnvironmentVariable("GAME_DATA_PATH", dataPath);
		Environment.SetEnvironmentVariable("GAME_SERVER", serverUrl);
		m_Context = new Context();
		Assembly host = m_Context.LoadFromAssemblyName(new AssemblyName("GameHost"));
		m_HostType = host.GetType("GameHost");
		m_Host = Activator.CreateInstance(m_HostType);
		Capture(() => m_HostType.GetMethod("Start").Invoke(m_Host, null));
	}

	class Context : AssemblyLoadContext
	{
		public Context() : base(true) { }

		protected override Assembly Load(AssemblyName name)
		{
			if (Array.IndexOf(Own, name.Name) < 0)
				return null;
			return LoadFromAssemblyPath(Path.Combine(AppContext.BaseDirectory, name.Name + ".dll"));
		}
	}

	void Capture(Action action)
	{
		TextWriter old = Console.Out;
		StringWriter w = new StringWriter();
		Console.SetOut(w);
		try
		{
			action();
		}
		finally
		{
			Console.SetOut(old);
			m_Log.Append(w);
		}
	}

	// What the game printed since the start.
	public string Log { get { return m_Log.ToString(); } }

	// Player input, a line each, as the host takes it.
	public void Do(string lines)
	{
		foreach (string line in lines.Split('\n'))
			Capture(() => m_HostType.GetMethod("Command").Invoke(m_Host, new object[] { line }));
	}

	// The screen as text (GameHost.Show).
	public string Show(string path = "")
	{
		return (string)m_HostType.GetMethod("Show").Invoke(null, new object[] { path });
	}

	// A static method of the game's assemblies (or their stand-ins), as only a test may call it: e.g.
	// setting a store purchase paid or a sign-in user.
	public object Call(string assembly, string type, string method, params object[] args)
	{
		Type t = m_Context.LoadFromAssemblyName(new AssemblyName(assembly)).GetType(type, true);
		return t.GetMethod(method, BindingFlags.Static | BindingFlags.Public | BindingFlags.NonPublic).Invoke(null, args);
	}

	// Exceptions that reached the engine from the game's scripts.
	public int Exceptions
	{
		get
		{
			Type runtime = m_Context.LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.Runtime");
			return ((System.Collections.IList)runtime.GetField("Exceptions").GetValue(null)).Count;
		}
	}

	public void Dispose()
	{
		Capture(() => m_Context.LoadFromAssemblyName(new AssemblyName("UnityEngine")).GetType("UnityEngine.Runtime").GetMethod("Reset").Invoke(null, null));
		m_Context.Unload();
	}
}

// A device and the server stand-in on a free loopback port, each with its own folder.
public sealed class Device : IDisposable
{
	public readonly string Folder = Path.Combine(Path.GetTempPath(), "game-tests-" + Guid.NewGuid().ToString("N"));

	public readonly GameServer.Server Server = new GameServer.Server();

	public readonly string Url;

	public Device()
	{
		Directory.CreateDirectory(Folder);
		Url = Server.Start(0, Path.Combine(Folder, "server"));
	}

	// A start of the game on this device.
	public Play Start()
	{
		return new Play(Path.Combine(Folder, "device"), Url);
	}

	public void Dispose()
	{
		Server.Stop();
		try
		{
			Directory.Delete(Folder, true);
		}
		catch (IOException)
		{
		}
	}
}
