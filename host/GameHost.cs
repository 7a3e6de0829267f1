// The start: plays the engine's part. It loads the first scene, builds each scene the game asks for
// (Scenes.cs), runs the frame loop, and takes a player's input, one line each, from standard input.
using System;
using System.Collections.Generic;
using System.Globalization;
using System.IO;
using System.Text;
using UnityEngine;

public class GameHost
{
	public const string FirstScene = "Title3D";

	// Without a GAME_SERVER setting, the game-server stand-in starts in this process on a free
	// loopback port, keeping its users in ServerData.
	public static int Main(string[] args)
	{
		GameServer.Server server = null;
		if (string.IsNullOrEmpty(Environment.GetEnvironmentVariable("GAME_SERVER")))
		{
			server = new GameServer.Server();
			Environment.SetEnvironmentVariable("GAME_SERVER", server.Start(0, Path.GetFullPath("ServerData")));
		}
		GameHost host = new GameHost();
		host.Start();
		host.Run(Console.In);
		Runtime.ApplicationQuit();
		if (server != null)
			server.Stop();
		return Runtime.Exceptions.Count == 0 ? 0 : 1;
	}

	// A fresh start of the game at its first scene.
	public void Start()
	{
		Runtime.Reset();
		Runtime.SceneBuilder = Scenes.Build;
		Runtime.ResourceBuilder = Prefabs.Build;
		Application.LoadLevel(FirstScene);
		Frames(2);
	}

	public void Run(TextReader input)
	{
		string line;
		while (!Runtime.QuitRequested && (line = input.ReadLine()) != null)
		{
			if (!Command(line))
				break;
		}
	}

	public void Frames(int count)
	{
		for (int i = 0; i < count && !Runtime.QuitRequested; i++)
			Runtime.Step();
	}

	public void Wait(float seconds)
	{
		Frames(Mathf.CeilToInt(seconds / Runtime.FrameStep));
	}

	// One thing a player does; false on quit.
	public bool Command(string line)
	{
		line = line.Trim();
		if (line.Length == 0 || line.StartsWith("#"))
			return true;
		Console.Out.WriteLine("> " + line);
		string[] parts = line.Split(new[] { ' ' }, 2);
		string arg = parts.Length > 1 ? parts[1].Trim() : "";
		switch (parts[0])
		{
		case "quit":
			return false;
		case "wait":
			Wait(float.Parse(arg, CultureInfo.InvariantCulture));
			break;
		case "click":
			Click(arg);
			break;
		case "key":
			Input.QueueKey((KeyCode)Enum.Parse(typeof(KeyCode), arg, true));
			Frames(3);
			break;
		case "swipe":
			Swipe(arg);
			break;
		case "type":
			{
				string[] pt = arg.Split(new[] { ' ' }, 2);
				Type(pt[0], pt.Length > 1 ? pt[1] : "");
			}
			break;
		case "pause":
			Runtime.ApplicationPause(true);
			Frames(1);
			break;
		case "resume":
			Runtime.ApplicationPause(false);
			Frames(1);
			break;
		case "show":
			Console.Out.Write(Show(arg));
			break;
		default:
			Console.Out.WriteLine("unknown command: " + parts[0]);
			break;
		}
		return true;
	}

	// A tap on a UI object, as the UI kit delivers it: the "OnClick" message, which a button turns
	// into its onClick delegates.
	public bool Click(string path)
	{
		GameObject go = GameObject.Find(path);
		if (go == null && GUI.Tap(path))
		{
			Frames(3);
			return true;
		}
		if (go == null)
		{
			Console.Out.WriteLine("no active object " + path);
			return false;
		}
		Collider collider = go.GetComponent<Collider>();
		if (collider != null && !collider.enabled)
		{
			Console.Out.WriteLine("not tappable: " + path);
			return false;
		}
		go.SendMessage("OnClick");
		Frames(3);
		return true;
	}

	// A swipe on the screen; on a UI object, the drag that the UI kit delivers to it (OnPress,
	// OnDrag with each step's movement, OnPress(false)).
	public void Swipe(string arg)
	{
		string[] parts = arg.Split(new[] { ' ' }, 2);
		string direction = parts[0];
		Vector2 center = new Vector2(Screen.width / 2f, Screen.height / 2f);
		Vector2 d = direction == "left" ? Vector2.left : direction == "right" ? Vector2.right : direction == "up" ? Vector2.up : Vector2.down;
		if (parts.Length == 1)
		{
			Input.QueueDrag(center, center + d * (Screen.height / 3f), 4);
			Frames(6);
			return;
		}
		GameObject go = GameObject.Find(parts[1]);
		if (go == null)
		{
			Console.Out.WriteLine("no active object " + parts[1]);
			return;
		}
		go.SendMessage("OnPress", true);
		for (int i = 0; i < 4; i++)
		{
			go.SendMessage("OnDrag", d * (Screen.height / 12f));
			Frames(1);
		}
		go.SendMessage("OnPress", false);
		Frames(2);
	}

	// An input field's text, as the device's keyboard leaves it.
	public bool Type(string path, string text)
	{
		GameObject go = GameObject.Find(path);
		UILabel label = go == null ? null : go.GetComponentInChildren<UILabel>();
		if (label == null)
		{
			Console.Out.WriteLine("no input field " + path);
			return false;
		}
		label.text = text;
		go.SendMessage("OnSubmit", text);
		Frames(2);
		return true;
	}

	// The screen as text: the active objects under the path, each label's text and sprite's name.
	public static string Show(string path)
	{
		StringBuilder sb = new StringBuilder();
		if (path.Length > 0)
		{
			GameObject go = GameObject.Find(path);
			if (go == null)
				sb.Append("no active object ").Append(path).Append('\n');
			else
				Print(go.transform, 0, sb);
		}
		else
		{
			foreach (GameObject root in Runtime.Roots())
				if (root.activeInHierarchy && root.hideFlags == HideFlags.None)
					Print(root.transform, 0, sb);
			foreach (KeyValuePair<string, Rect> b in GUI.Buttons)
				sb.Append(b.Key).Append(" (gui button)\n");
		}
		return sb.ToString();
	}

	static void Print(Transform t, int depth, StringBuilder sb)
	{
		sb.Append(' ', depth * 2).Append(t.gameObject.name);
		UILabel label = t.GetComponent<UILabel>();
		if (label != null && label.enabled)
			sb.Append(" \"").Append(label.text.Replace("\n", "\\n")).Append('"');
		UISprite sprite = t.GetComponent<UISprite>();
		if (sprite != null && sprite.enabled && !string.IsNullOrEmpty(sprite.spriteName))
			sb.Append(" [").Append(sprite.spriteName).Append(']');
		if (t.GetComponent<UIButton>() != null)
			sb.Append(" (button)");
		sb.Append('\n');
		foreach (Transform c in t)
			if (c.gameObject.activeInHierarchy)
				Print(c, depth + 1, sb);
	}
}
