// The host that plays Unity's part: starts a scene, then runs one frame after each typed command.
using System;
using System.Globalization;
using UnityEngine;

public static class Program
{
	public static void Main(string[] args)
	{
		Scenes.Register();
		UnityEngine.Random.seed = 1;
		PlayerPrefs.UseFile("playerprefs.txt");
		Engine.Begin(args.Length > 0 ? args[0] : "MainMenu");
		// The scene starts (Start) before the first tap can reach it, as on the phone.
		Engine.Frame();
		string line;
		while ((line = Console.ReadLine()) != null && line.Trim() != "quit")
			Type(line);
		Engine.Quit();
	}

	/// <summary>One typed command, then one frame, and one more after each scene load, so the new scene starts before the next tap.</summary>
	public static void Type(string line)
	{
		try
		{
			Command(line.Split(new char[] { ' ', '\t' }, StringSplitOptions.RemoveEmptyEntries));
			while (Engine.Frame())
				;
		}
		catch (FormatException)
		{
			Console.WriteLine("not a number in: " + line);
		}
	}

	// One typed command; an empty line only runs the frame.
	static void Command(string[] w)
	{
		if (w.Length == 0)
			return;
		switch (w[0])
		{
			case "touch":
				if (w.Length == 3)
				{
					Engine.Touch(F(w[1]), F(w[2]));
					return;
				}
				break;
			case "release":
				Engine.Release();
				return;
			case "look":
				if (w.Length == 4)
				{
					GameObject cam = GameObject.Find("ARCamera");
					if (cam == null)
						Console.WriteLine("no ARCamera in this scene");
					else
						cam.transform.LookAt(new Vector3(F(w[1]), F(w[2]), F(w[3])));
					return;
				}
				break;
			case "wait":
				if (w.Length == 2)
				{
					Engine.Run(F(w[1]));
					return;
				}
				break;
			case "load":
				if (w.Length == 2)
				{
					Application.LoadLevel(w[1]);
					return;
				}
				break;
			default:
				if (w.Length >= 2)
				{
					Send(w);
					return;
				}
				break;
		}
		Console.WriteLine("commands: OBJECT METHOD [ARG] | touch X Y | release | look X Y Z | wait S | load SCENE | quit");
	}

	// OBJECT METHOD [ARG], as a tapped EZ GUI button calls its script; an ARG that is an int goes as an int.
	static void Send(string[] w)
	{
		GameObject go = GameObject.Find(w[0]);
		if (go == null)
		{
			Console.WriteLine("no object named " + w[0] + " in this scene");
			return;
		}
		if (w.Length == 2)
		{
			go.SendMessage(w[1]);
			return;
		}
		string arg = string.Join(" ", w, 2, w.Length - 2);
		int n;
		if (int.TryParse(arg, NumberStyles.Integer, CultureInfo.InvariantCulture, out n))
			go.SendMessage(w[1], n);
		else
			go.SendMessage(w[1], arg);
	}

	static float F(string s)
	{
		return float.Parse(s, NumberStyles.Float, CultureInfo.InvariantCulture);
	}
}
