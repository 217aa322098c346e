/*
 * Covers the spline's interpolation, saving the equipped guns when the round quits and reading
 * them back in the menu, and a real launch of the host process into the round with a prepared
 * prefs file.
 */
using System;
using System.Diagnostics;
using System.IO;
using UnityEngine;
using Xunit;

public class MiscTests
{
	[Fact] // through the middle points, ends included, curved between
	public void InterpPassesThroughTheInnerPoints()
	{
		// Interp runs from the second point at 0 to the fourth at 1; the outer points only shape
		// the curve. At 0.25 it gives (1.5, 0.5625), above the straight line from (1,0) to (2,1),
		// which would give 0.5.
		SplineBuilder s = new SplineBuilder(new Vector3(0, 0, 0), new Vector3(1, 0, 0), new Vector3(2, 1, 0), new Vector3(3, 0, 0), new Vector3(4, 0, 0));
		Assert.Equal(new Vector3(1, 0, 0), s.Interp(0));
		Assert.Equal(new Vector3(2, 1, 0), s.Interp(0.5f));
		Assert.Equal(new Vector3(3, 0, 0), s.Interp(1));
		Assert.Equal(new Vector3(1.5f, 0.5625f, 0), s.Interp(0.25f));
		Assert.Equal(new Vector3(2.5f, 0.5625f, 0), s.Interp(0.75f));
	}

	[Fact]
	public void QuittingTheRoundSavesAndTheMenuReloadsTheWeapons()
	{
		Harness.Open("MainGame2");
		GameSettings.EquipGunsID = new Vector2(3, 5);
		// Quit saves both gun ids as ints. The menu, reloaded after the ids are reset to 0 and 1,
		// must bring back 3 and 5.
		Engine.Quit();
		Assert.Equal(new[] { 3, 5 }, new[] { PlayerPrefs.GetInt("EquipGunsID_X"), PlayerPrefs.GetInt("EquipGunsID_Y") });
		GameSettings.EquipGunsID = new Vector2(0, 1);
		Harness.Type("load MainMenu", "");
		Assert.Equal(3f, GameSettings.EquipGunsID.x);
		Assert.Equal(5f, GameSettings.EquipGunsID.y);
	}

	[Fact] // the host started straight into the round, as a new launch, fights with the saved guns and keeps them
	public void ALaunchIntoTheRoundTakesTheSavedGuns()
	{
		// The temporary directory becomes the host's working directory, where it finds
		// playerprefs.txt.
		string dir = Directory.CreateTempSubdirectory().FullName;
		string prefs = Path.Combine(dir, "playerprefs.txt");
		// Each line is key, tab, the word int, tab, value: the format PlayerPrefs.UseFile parses.
		File.WriteAllText(prefs, "EquipGunsID_X\tint\t5\nEquipGunsID_Y\tint\t9\n");
		ProcessStartInfo start = new ProcessStartInfo("dotnet", "\"" + Path.Combine(AppContext.BaseDirectory, "Example.dll") + "\" MainGame2");
		start.WorkingDirectory = dir;
		start.RedirectStandardInput = true;
		start.RedirectStandardOutput = true;
		using (Process host = Process.Start(start))
		{
			// Closing standard input leaves the host no commands to read.
			host.StandardInput.Close();
			// Gun icon frame 5 shows the saved EquipGunsID_X was equipped.
			Assert.Contains("sprite GunIcon anim 5", host.StandardOutput.ReadToEnd());
			host.WaitForExit();
		}
		// After the host exits, the file must still hold both saved ids.
		Assert.Contains("EquipGunsID_X\tint\t5\nEquipGunsID_Y\tint\t9", File.ReadAllText(prefs));
		Directory.Delete(dir, true);
	}

	[Fact] // with nothing saved the menu equips guns 0 and 1
	public void TheMenuEquipsTheFirstGunsWhenNothingIsSaved()
	{
		Harness.Open("MainMenu");
		GameSettings.EquipGunsID = new Vector2(4, 6);
		Harness.Type("load MainMenu", "");
		Assert.Equal(0f, GameSettings.EquipGunsID.x);
		Assert.Equal(1f, GameSettings.EquipGunsID.y);
	}
}
