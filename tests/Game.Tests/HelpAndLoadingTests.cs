/*
 * Runs the Help scene reached from the menu's help and play buttons, and by loading it directly.
 * After a 1.1 s wait, a touch at x 600 and a release turn to the next page, and one at x 200 to
 * the previous. The checks read the page index from HelpPages and which of the back and play
 * buttons are active.
 */
using UnityEngine;
using Xunit;

public class HelpAndLoadingTests
{
	[Fact]
	public void HelpFromTheMenuShowsBackOnTheLastPage()
	{
		Harness.Open("MainMenu");
		Harness.Type("Menu MenuBt help");
		HelpCtrl help = Harness.Get<HelpCtrl>("Help");
		GameObject back = help.backbtObj, play = help.playbtObj;
		Harness.Type("wait 1.1", "touch 600 240", "release");
		Assert.Equal(1, Harness.Get<UIScrollList>("HelpPages").item);
		Assert.True(back.active);
		Assert.False(play.active);
		Harness.Type("Help MenuBt back");
		Assert.Equal("MainMenu", Harness.Scene);
		Assert.Equal("top", MenuTests.Banner());
	}

	[Fact] // pages stay within 0..1; page 0 hides the buttons; play goes on to the game
	public void HelpFromPlayPagesWithinBoundsAndPlays()
	{
		Harness.Open("MainMenu");
		Harness.Type("Menu MenuBt PlayBt");
		HelpCtrl help = Harness.Get<HelpCtrl>("Help");
		GameObject back = help.backbtObj, play = help.playbtObj;
		UIScrollList pages = Harness.Get<UIScrollList>("HelpPages");
		Harness.Type("wait 1.1");
		Assert.Equal(1, PlayerPrefs.GetInt("HadShowHelp", 0));
		Assert.False(back.active || play.active);
		// Two forward swipes from page 0 stop at page 1. The log must never show item 2, so the
		// list is never moved past its end.
		Harness.Type("touch 600 240", "release", "touch 600 240", "release");
		Assert.Equal(1, pages.item);
		Assert.DoesNotContain("item 2", Harness.Log);
		Assert.True(play.active);
		Assert.False(back.active);
		// Two swipes back from page 1 stop at 0, and item -1 must never be logged.
		Harness.Type("touch 200 240", "release", "touch 200 240", "release");
		Assert.Equal(0, pages.item);
		Assert.DoesNotContain("item -1", Harness.Log);
		Assert.False(back.active || play.active);
		Harness.Type("touch 600 240", "release", "Help MenuBt play");
		Assert.Contains("scene Loading", Harness.Log);
		// The log shows Loading was entered. The scene ends at MainGame2 with Loading.NextScene
		// set to MainGame.
		Assert.Equal("MainGame2", Harness.Scene);
		Assert.Equal("MainGame", Loading.NextScene);
		Assert.Equal("bottom", MenuTests.Banner());
	}

	[Fact] // Help opened from elsewhere shows the back button
	public void HelpFromNowhereShowsBack()
	{
		Harness.Open("MainMenu");
		Harness.Type("load Help");
		GameObject back = Harness.Get<HelpCtrl>("Help").backbtObj;
		Harness.Type("wait 1.1", "touch 600 240", "release");
		Assert.True(back.active);
	}
}
