/*
 * Checks the End scene's result screen. Round sets the GameSettings figures a finished round
 * leaves, Harness.Open loads End, and a wait lets the results appear before the labels, rating,
 * coins and saved totals are read. Coins follow head-shot tiers. Leaving before the rating skips
 * the save.
 */
using UnityEngine;
using Xunit;

public class EndTests
{
	/// <summary>
	/// Kills and score are fixed at 12 and 40, so only golds, head shots and time vary between
	/// cases.
	/// </summary>
	static void Round(int golds, int headShots, float usedTime)
	{
		GameSettings.game_Golds = golds;
		GameSettings.headShotNumInTime = headShots;
		GameSettings.usedTime = usedTime;
		GameSettings.killMonNum = 12;
		GameSettings.game_Score = 40;
	}

	static string Label(string name) { return Harness.Get<SpriteText>(name).Text; }

	[Fact]
	public void TheResultsShowAndTheCoinsAreSaved()
	{
		// 3725 s is 1 h 2 min 5 s, shown as 01:02:05. Twenty-five head shots fall in the 110%
		// tier, so 100 golds become 110.
		Round(100, 25, 3725);
		Harness.Open("End");
		Harness.Type("wait 4.7");
		Assert.Equal(new[] { "25", "12", "01:02:05", "110", "40" }, new[] { Label("HeadShots"), Label("Kills"), Label("Time"), Label("Coins"), Label("Score") });
		Assert.Equal(0, Harness.Get<PackedSprite>("Rating").anim);
		foreach (string p in new[] { "Result1", "Result2", "Result3", "Result4" })
			Assert.Equal(0f, GameObject.Find(p).transform.position.x);
		// Open sets allGolds to 0 and empties PlayerPrefs, so both hold only this round's 110.
		Assert.Equal(110, GameSettings.allGolds);
		Assert.Equal(110, PlayerPrefs.GetInt("AllGolds", 0));
		Harness.Type("End Menu share1", "End Menu share2", "End Menu share3", "End Menu back");
		Assert.Contains("open http://guide.renren.com/guide", Harness.Log);
		Assert.Contains("open http://e.weibo.com/example_studio", Harness.Log);
		Assert.Contains("open http://t.qq.com/example_studio?pgv_ref=im.WBlog.guest&ptlang=2052", Harness.Log);
		Assert.Contains("panel Itune out", Harness.Log);
		Harness.Type("End Menu menu");
		Assert.Equal("MainMenu", Harness.Scene);
		Assert.Equal("top", MenuTests.Banner());
	}

	[Fact] // <10: 80%, 10-19: 100%, 20-29: 110%, >=30: 130%; the rating and the time text
	public void CoinTiersRatingsAndTimeText()
	{
		int[] shots = { 9, 10, 19, 20, 29, 30 };
		int[] coins = { 80, 100, 100, 110, 110, 130 };
		int[] rating = { 2, 1, 1, 0, 0, 3 };
		float[] times = { 0, 59, 61, 36610 };
		string[] texts = { "00:00:00", "00:00:59", "00:01:01", "10:10:10" };
		// Each pass reopens End, which clears PlayerPrefs, so AllGolds equals that pass's coins
		// alone. Only the first four cases carry a time; the rest use 0 and skip the time check.
		for (int i = 0; i < shots.Length; i++)
		{
			Round(100, shots[i], i < times.Length ? times[i] : 0);
			Harness.Open("End");
			Harness.Type("wait 4.2");
			Assert.Equal(coins[i].ToString(), Label("Coins"));
			Assert.Equal(coins[i], PlayerPrefs.GetInt("AllGolds", 0));
			Assert.Equal(rating[i], Harness.Get<PackedSprite>("Rating").anim);
			if (i < texts.Length)
				Assert.Equal(texts[i], Label("Time"));
		}
	}

	[Fact] // leaving before the rating skips the save; restart and store move the banner down
	public void LeavingEarlyAndTheOtherButtons()
	{
		Round(100, 0, 0);
		Harness.Open("End");
		// Restart is pressed in the first frame, before the rating, so AllGolds is never written.
		Harness.Type("End Menu restart");
		Assert.Equal("Loading", Harness.Scene);
		Assert.Equal("bottom", MenuTests.Banner());
		Assert.False(PlayerPrefs.HasKey("AllGolds"));
		Harness.Open("End");
		Harness.Type("End Menu store");
		Assert.Equal("Store", Harness.Scene);
		Assert.Equal("bottom", MenuTests.Banner());
	}
}
