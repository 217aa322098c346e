/*
 * Drives the MainMenu scene. It covers the sound and music toggles and their saved volumes, the
 * edit panel and its info panels, the play, store and difficulty buttons, and where each scene
 * places the ad banner. Banner reads the banner position back from the log, which Harness clears
 * on every Open, so it reports only what the current test caused.
 */
using UnityEngine;
using Xunit;

public class MenuTests
{
	// The place of the ad banner as last printed by the activity.
	public static string Banner()
	{
		// Takes the last report, so a later move wins. "ad banner at " is 13 characters, so "ad
		// banner at top\n" gives "top"; if there is no report it gives null.
		string log = Harness.Log;
		int i = log.LastIndexOf("ad banner at ");
		return i < 0 ? null : log.Substring(i + 13).Split('\n')[0].Trim();
	}

	static UIStateToggleBtn Toggle(string name) { return Harness.Get<UIStateToggleBtn>(name); }

	static float X(string panel) { return GameObject.Find(panel).transform.position.x; }

	[Fact]
	public void SoundAndMusicTurnOffAndAreSaved()
	{
		Harness.Open("MainMenu");
		Harness.Type("Menu MenuBt AudioBt", "Menu MenuBt MusicBt");
		Assert.Equal(0f, GameSettings.musicVolume.x);
		Assert.Equal(0f, GameSettings.musicVolume.y);
		// State 1 is a toggle's off face. Reading with a default of 1 proves both volumes were
		// saved as 0 rather than left unset.
		Assert.Equal(1, Toggle("AudioBt").state);
		Assert.Equal(1, Toggle("MusicBt").state);
		Assert.Contains("volume ButtonSound = 0", Harness.Log);
		Assert.Contains("volume MenuMusic = 0", Harness.Log);
		Assert.Equal(0f, PlayerPrefs.GetFloat("AudioVolume", 1));
		Assert.Equal(0f, PlayerPrefs.GetFloat("MusicVolume", 1));
	}

	[Fact] // the menu shows the settings when it opens; each toggle turns back
	public void TogglesFollowTheSettingsAndTurnBack()
	{
		Harness.Open("MainMenu");
		Assert.Equal(new[] { 0, 0, 1, 0 }, new[] { Toggle("AudioBt").state, Toggle("MusicBt").state, Toggle("ArBt").state, Toggle("GyBt").state });
		// Reloading MainMenu and running one empty frame shows that the fresh scene sets its
		// toggles from the changed settings: all four flip from 0,0,1,0 to 1,1,0,1.
		Harness.Type("Menu MenuBt AudioBt", "Menu MenuBt MusicBt", "Menu MenuBt ArBt", "Menu MenuBt gyBt", "load MainMenu", "");
		Assert.True(Loading.isAr);
		Assert.False(MenuCtrl.gy);
		Assert.Equal(new[] { 1, 1, 0, 1 }, new[] { Toggle("AudioBt").state, Toggle("MusicBt").state, Toggle("ArBt").state, Toggle("GyBt").state });
		Assert.Equal(0f, Harness.Get<AudioSource>("MenuMusic").volume);
		Harness.Type("Menu MenuBt AudioBt", "Menu MenuBt MusicBt", "Menu MenuBt ArBt", "Menu MenuBt gyBt");
		Assert.Equal(new[] { 0, 0, 1, 0 }, new[] { Toggle("AudioBt").state, Toggle("MusicBt").state, Toggle("ArBt").state, Toggle("GyBt").state });
		Assert.False(Loading.isAr);
		Assert.True(MenuCtrl.gy);
		Assert.Equal(1f, Harness.Get<AudioSource>("MenuMusic").volume);
		Assert.Equal(1f, Harness.Get<AudioSource>("ButtonSound").volume);
		// After turning back, both saved volumes are 1; a default of 0 would expose a missing key.
		Assert.Equal(1f, PlayerPrefs.GetFloat("AudioVolume", 0));
		Assert.Equal(1f, PlayerPrefs.GetFloat("MusicVolume", 0));
	}

	[Fact] // each info entry closes the edit panel and opens its own, which its back button closes
	public void EditPanelInfoPanelsLanguageAndMoreGames()
	{
		Harness.Open("MainMenu");
		Harness.Type("Menu MenuBt editbt");
		Assert.Equal(0f, X("EditPanel"));
		Assert.Equal(1, Toggle("EditBt").state);
		string[] entries = { "copyRight", "companyInfor", "developers" };
		string[] panels = { "CopyRight", "CompanyInfo", "Developers" };
		string[] backs = { "crback", "ciback", "devback" };
		for (int i = 0; i < 3; i++)
		{
			// From the second entry on, the edit panel is reopened first, because each info entry
			// closes it.
			if (i > 0)
				Harness.Type("Menu MenuBt editbt");
			Harness.Type("Menu MenuBt " + entries[i]);
			Assert.Equal(800f, X("EditPanel"));
			Assert.Equal(0, Toggle("EditBt").state);
			Assert.Equal(0f, X(panels[i]));
			Harness.Type("Menu MenuBt " + backs[i]);
			Assert.Equal(800f, X(panels[i]));
		}
		// More games opens a link and the help panel, helpback closes the panel, and two language
		// presses must log English before China.
		Harness.Type("Menu MenuBt editbt", "Menu MenuBt moreGame", "Menu MenuBt helpback", "Menu MenuBt LanguageBt", "Menu MenuBt LanguageBt");
		Assert.Equal(800f, X("EditPanel"));
		string log = Harness.Log;
		Assert.Contains("open http://wapgame.189.cn", log);
		Assert.Contains("panel HelpPanel out", log);
		Assert.True(log.IndexOf("English") >= 0 && log.IndexOf("China") > log.IndexOf("English"));
	}

	[Fact]
	public void PlayGoesThroughHelpOnlyTheFirstTime()
	{
		Harness.Open("MainMenu");
		// Open clears PlayerPrefs, so the first press goes through Help with fromScene "play". The
		// second press, after one frame of Help, puts the banner at top and then enters Loading.
		Harness.Type("Menu MenuBt PlayBt");
		Assert.Equal("Help", Harness.Scene);
		Assert.Equal("play", HelpCtrl.fromScene);
		Assert.Equal("top", Banner());
		Harness.Type("load MainMenu", "Menu MenuBt PlayBt");
		Assert.Contains("ad banner at top\nscene Loading", Harness.Log);
		Assert.Equal("MainGame2", Harness.Scene);
		Assert.Equal("MainGame", Loading.NextScene);
	}

	[Fact]
	public void TheStoreButton()
	{
		Harness.Open("MainMenu");
		Harness.Type("Menu MenuBt store");
		Assert.Equal("Store", Harness.Scene);
		Assert.Equal("bottom", Banner());
	}

	[Fact]
	public void EachDifficultyStartsTheGame()
	{
		Harness.Open("MainMenu");
		string[] types = { "type2", "type3", "type1" };
		GameSettings.Game_Type[] expected = { GameSettings.Game_Type.hard, GameSettings.Game_Type.hell, GameSettings.Game_Type.normal };
		for (int i = 0; i < 3; i++)
		{
			// Each pass reloads MainMenu and runs an empty frame before pressing a difficulty.
			// type1 is normal, type2 hard and type3 hell.
			Harness.Type("load MainMenu", "", "SelectMap Menu " + types[i]);
			Assert.Equal("MainGame", Harness.Scene);
			Assert.Equal(expected[i], GameSettings.game_Type);
			Assert.Equal("bottom", Banner());
		}
		Harness.Type("load MainMenu", "", "SelectMap Menu store");
		Assert.Equal("Store", Harness.Scene);
		Assert.Equal("bottom", Banner());
	}

	[Fact] // where each scene puts the banner when it starts
	public void EachScenePlacesTheBanner()
	{
		string[] scenes = { "MainMenu", "Store", "MainGame2", "End", "Help", "Loading" };
		// Help and Loading print no banner position, so Banner returns null for them.
		string[] places = { "top", "bottom", "bottom", "top", null, null };
		for (int i = 0; i < scenes.Length; i++)
		{
			Harness.Open(scenes[i]);
			Assert.Equal(places[i], Banner());
		}
	}
}
