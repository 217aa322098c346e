/*
 * Tests the MainGame2 round. It covers the start, the equipped guns and first wave, how volumes,
 * difficulty, level and AR mode shape spawned monsters, the pause panel, the store button's saves,
 * the player's life and the round's counters. Put and Spawn are shared with MonsterTests: Put
 * places a pooled monster directly, and Spawn waits for the spawner to bring one out.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The round's start, pause panel and the player's life, in MainGame2.
public class RoundTests
{
	// Puts pooled monster i of a kind at (x, 1, z) as SpawnCtrl does, with kind 1's level-1 figures.
	public static MonsterCtrl Put(int kind, int i, float x, float z)
	{
		GameRef gr = Harness.Get<GameRef>("GameRef");
		// Kinds are numbered from 1, so kind 8 reads gr.m8[i].
		MonsterCtrl m = (MonsterCtrl)new MonsterBase[][] { gr.m1, gr.m2, gr.m3, gr.m4, gr.m5, gr.m6, gr.m7, gr.m8, gr.m9, gr.m10 }[kind - 1][i];
		m.thisT.position = new Vector3(x, 1, z);
		m.gameObject.SetActiveRecursively(true);
		gr.sc.monsters.Add(m);
		m.id = kind;
		m.originalBloodValue = 100;
		m.originalSpeed = 10;
		m.originalAttackValue = 10;
		m.attackSpeed = 2;
		m.attackRange = 15;
		m.originalCoins = 10;
		// The original figures are all set before Init is called.
		m.Init();
		return m;
	}

	// Runs frames until the named monster is out, and gives it as it stands there.
	public static MonsterCtrl Spawn(string name)
	{
		// At most 450 empty frames, one per Type call, end the wait if the monster never comes
		// out.
		for (int i = 0; i < 450 && GameObject.Find(name) == null; i++)
			Harness.Type("");
		return Harness.Get<MonsterCtrl>(name);
	}

	[Fact]
	public void ARoundEquipsTheGunsShowsTheLevelAndSpawnsTheFirstWave()
	{
		Harness.Open("MainGame2");
		GameRef gr = Harness.Get<GameRef>("GameRef");
		// Two gun slots are enabled for EquipGunsID (0, 1); only the first is drawn and held by
		// the UI.
		Assert.True(gr.wc[0].enabled && gr.wc[1].enabled && !gr.wc[2].enabled);
		Assert.True(gr.wc[0].thisGun.active);
		Assert.False(gr.wc[1].thisGun.active);
		Assert.Same(gr.wc[0], gr.gu.wc);
		// Slot 1 starts with 30 bullets and 3 clips, and the label shows 30.
		Assert.Equal(new Vector2(30, 3), gr.wc[1].bulletAndClips);
		Assert.Equal("30", gr.bulletNum.Text);
		Assert.Equal(0, gr.gunsicon.anim);
		Assert.True(gr.musicAs.isPlaying);
		Harness.Type("wait 5");
		// The level panel shows level 1 and goes away within the first 5 s.
		Assert.Contains("panel NextLevel in\nlabel Level = 1\npanel NextLevel out", Harness.Log.Replace("\r", ""));
		MonsterCtrl m = Spawn("Monster1_0");
		Assert.Equal(new Vector3(60, 1, 150), m.thisT.position);
		Assert.Equal(new int[] { 100, 10, 10 }, new int[] { m.bloodValue, m.coins, m.attackValue });
		Assert.Equal(10f, m.speed);
		Assert.Equal(2f, m.attackSpeed);
		Vector3 p = Spawn("Monster1_1").thisT.position;
		// The second monster stands 1 above one of the first 16 spawn points.
		Assert.Contains(gr.spawnPos.Take(16), s => s.position + Vector3.up == p);
		Harness.Type("wait 6");
		// After 6 more seconds the wave is 7 kind-1 monsters, taken in order from m1, which leaves
		// m1[7] in the pool.
		Assert.Equal(7, gr.sc.monsters.Count);
		Assert.All(gr.m1.Take(7), x => Assert.True(x.gameObject.active && x.id == 1));
		Assert.False(gr.m1[7].gameObject.active);
	}

	[Fact]
	public void VolumesLevelsDifficultyAndTheARRectangleShapeTheWave()
	{
		Harness.Open("MainGame2");
		// x is sound effects and y is music, so only musicAs plays at 1.
		GameSettings.musicVolume = new Vector2(0, 1);
		GameSettings.game_Type = GameSettings.Game_Type.hard;
		Loading.isAr = true;
		Harness.Type("load MainGame2");
		GameRef gr = Harness.Get<GameRef>("GameRef");
		MonsterCtrl m = Spawn("Monster1_0");
		Assert.Equal(new float[] { 1, 0, 0, 0 }, new float[] { gr.musicAs.volume, gr.btAs.volume, gr.heartAs.volume, gr.bombBtAs.volume });
		Vector3 p = m.thisT.position;
		// In AR the monster spawns anywhere in x -90..90, z 31..180 at height 1, never at a fixed
		// spawn point.
		Assert.True(p.x >= -90 && p.x <= 90 && p.z >= 31 && p.z <= 180 && p.y == 1, p.ToString());
		Assert.DoesNotContain(gr.spawnPos, s => s.position.x == p.x && s.position.z == p.z);
		// Hard multiplies the level-1 figures 100, 10, 10 and speed 10 by 1.5.
		Assert.Equal(new int[] { 150, 15, 15 }, new int[] { m.bloodValue, m.coins, m.attackValue });
		Assert.Equal(15f, m.speed);
		// Level 10 scales blood and coins by sqrt(1.9); levels past 30 reuse rows 20 to 29.
		gr.sc.StopAllCoroutines();
		gr.sc.monsters.Clear();
		GameSettings.game_Type = GameSettings.Game_Type.normal;
		GameSettings.game_Level = 10;
		gr.sc.StartCoroutine("SpawnMonster");
		m = Spawn("Monster1_1");
		// sqrt(1.9) is about 1.378, so 100 gives 137 and 10 gives 13, both cut down; attack stays
		// 10.
		Assert.Equal(new int[] { 137, 13, 10 }, new int[] { m.originalBloodValue, m.originalCoins, m.originalAttackValue });
		gr.sc.StopAllCoroutines();
		gr.sc.monsters.Clear();
		GameSettings.game_Level = 35;
		gr.sc.StartCoroutine("SpawnMonster");
		Spawn("Monster2_0");
		Assert.False(gr.m1[2].gameObject.active);
		// The wave at level 35 brings out kind 2 and no third kind-1 monster, and the level is
		// left at 35.
		Assert.Equal(35, GameSettings.game_Level);
	}

	[Fact]
	public void PausePanelPausesResumesAndLeaves()
	{
		Harness.Open("MainGame2");
		GameRef gr = Harness.Get<GameRef>("GameRef");
		Harness.Type("GameUI GameUIs PauseBt");
		// Pause stops time and brings the panel to x 0. The 6 s of frames that follow spawn
		// nothing.
		Assert.Equal(0, Time.timeScale);
		Assert.Equal(0, gr.pausePanel.transform.position.x);
		Harness.Type("wait 6");
		Assert.Empty(gr.sc.monsters);
		Harness.Type("GameUI GameUIs PauseBt");
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(0, gr.pausePanel.transform.position.x);
		// BackBt resumes just as a second PauseBt press does.
		Harness.Type("GameUI GameUIs PauseBt", "GameUI GameUIs BackBt");
		Assert.Equal(1, Time.timeScale);
		Assert.NotEqual(0, gr.pausePanel.transform.position.x);
		GameSettings.game_Score = 40;
		Harness.Type("GameUI GameUIs PauseBt", "GameUI GameUIs restartBt");
		Assert.Equal(1, Time.timeScale);
		// restartBt loads MainGame2 a second time and resets the score to 0.
		Assert.Equal(2, Harness.Log.Split("scene MainGame2").Length - 1);
		Assert.Equal(0, GameSettings.game_Score);
		Harness.Type("GameUI GameUIs PauseBt", "GameUI GameUIs MainMenuBt");
		Assert.Equal("MainMenu", Harness.Scene);
		Assert.Equal(1, Time.timeScale);
		// Leaving for the menu does not save AllGolds.
		Assert.False(PlayerPrefs.HasKey("AllGolds"));
	}

	[Fact]
	public void TheStoreButtonSavesTheKeptFigures()
	{
		Harness.Open("MainGame2");
		GameSettings.allGolds = 55;
		GameSettings.bombNum = 1;
		GameSettings.propsNum = 2;
		Harness.Type("GameUI GameUIs PauseBt", "GameUI GameUIs StoreBt");
		Assert.Equal("Store", Harness.Scene);
		Assert.Equal(1, Time.timeScale);
		// StoreBt saves the gold, bomb and props counts set just before.
		Assert.Equal(new int[] { 55, 1, 2 }, new int[] { PlayerPrefs.GetInt("AllGolds"), PlayerPrefs.GetInt("BombNum"), PlayerPrefs.GetInt("PropsNum") });
	}

	[Fact] // the heartbeat at 30 or less; life and its bar held at 0 when two hits end the round
	public void MonsterHitsLowerLifeUntilTheEndScene()
	{
		Harness.Open("MainGame2");
		GameRef gr = Harness.Get<GameRef>("GameRef");
		gr.pc.Attacked(2);
		// After the first hit life is still above 30, so no heartbeat plays.
		Assert.False(gr.heartAs.isPlaying);
		gr.pc.Attacked(7);
		Harness.Type("");
		Assert.Equal("MainGame2", Harness.Scene);
		// After the second hit the bar reads 0.1, and the heartbeat starts after one frame.
		Assert.Contains("bar Life = 0.1\nsound Heartbeat plays, volume 1", Harness.Log.Replace("\r", ""));
		gr.pc.Attacked(2);
		gr.pc.Attacked();
		// Two more hits would go below 0. Life and the bar are held at 0 and no negative bar value
		// is printed.
		Assert.Equal(0, GameSettings.game_Life);
		Assert.Equal(0, gr.bloodBar.Value);
		Assert.DoesNotContain("bar Life = -", Harness.Log);
		Harness.Type("");
		// The next frame loads End.
		Assert.Equal("End", Harness.Scene);
	}

	[Fact]
	public void TheRoundsFiguresStartAfreshAndTheTimeIsCounted()
	{
		Harness.Open("MainGame2");
		GameSettings.game_Score = 50;
		GameSettings.game_Level = 4;
		GameSettings.killMonNum = 3;
		Harness.Type("load MainGame2", "wait 2");
		// Reloading resets score, level, kills and life to 0, 1, 0 and 100. usedTime follows the 2
		// s waited.
		Assert.Equal(new int[] { 0, 1, 0, 100 }, new int[] { GameSettings.game_Score, GameSettings.game_Level, GameSettings.killMonNum, GameSettings.game_Life });
		Assert.InRange(GameSettings.usedTime, 1.9f, 2.2f);
	}
}
