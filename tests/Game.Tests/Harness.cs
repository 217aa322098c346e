// Opens a scene as the host builds it, with fresh settings, and types the README's commands into it.
using System;
using System.IO;
using UnityEngine;
using Xunit;

[assembly: CollectionBehavior(DisableTestParallelization = true)]

public static class Harness
{
	static StringWriter log = new StringWriter();

	static Harness()
	{
		Scenes.Register();
		Console.SetOut(log);
	}

	/// <summary>What the game printed since the scene was opened.</summary>
	public static string Log { get { return log.ToString(); } }

	/// <summary>Clears PlayerPrefs and the settings kept between scenes, loads scene and runs its first frame.</summary>
	public static void Open(string scene)
	{
		Engine.Release();
		Engine.Frame();
		PlayerPrefs.UseFile(null);
		UnityEngine.Random.seed = 1;
		Time.timeScale = 1;
		GameSettings.game_Type = GameSettings.Game_Type.normal;
		GameSettings.musicVolume = new Vector2(1, 1);
		GameSettings.EquipGunsID = new Vector2(0, 1);
		GameSettings.allGolds = 0;
		GameSettings.bombNum = 3;
		GameSettings.propsNum = 3;
		Loading.isAr = false;
		Loading.NextScene = null;
		HelpCtrl.fromScene = null;
		DXCtrl.haveBuy = -1;
		DXCtrl.haveRunTime = 0;
		MenuCtrl.gy = true;
		log.GetStringBuilder().Clear();
		Engine.Begin(scene);
		Engine.Frame();
	}

	/// <summary>Each line as typed into the host, one frame after each.</summary>
	public static void Type(params string[] lines)
	{
		foreach (string line in lines)
			Program.Type(line);
	}

	public static T Get<T>(string name) where T : Component
	{
		return GameObject.Find(name).GetComponent<T>();
	}

	public static string Scene { get { return Application.loadedLevelName; } }
}
