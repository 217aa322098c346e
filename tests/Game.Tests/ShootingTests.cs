/*
 * Plays MainGame2 through Harness and checks the results of the fire button, guns, reloads,
 * grenades, health kits and headshot chains. Each test builds a round with Round, places monsters
 * with Still or RoundTests, and types camera, touch, wait and GameUI commands. It then asserts on
 * fields of the returned GameRef and on static GameSettings. That state is shared, so several
 * tests call Round again partway through to start over with other guns.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// The fire button, the guns, reloads, grenades, kits and headshot chains, in MainGame2.
public class ShootingTests
{
	/// <summary>
	/// Equips guns x and y. The (0, 1) pair skips setting EquipGunsID and reloading, so the scene
	/// opened by Harness.Open is used as it is.
	/// </summary>
	static GameRef Round(float x, float y)
	{
		Harness.Open("MainGame2");
		if (x != 0 || y != 1)
		{
			GameSettings.EquipGunsID = new Vector2(x, y);
			// The reload makes the new EquipGunsID take effect, and it must happen before GameRef
			// is fetched so the returned reference belongs to the reloaded scene.
			Harness.Type("load MainGame2", "");
		}
		return Harness.Get<GameRef>("GameRef");
	}

	static MonsterCtrl Still(int kind, int i, float x, float z)
	{
		MonsterCtrl m = RoundTests.Put(kind, i, x, z);
		// Frozen monsters stay where the tests aim their shots.
		m.af.canMove = false;
		return m;
	}

	static void Shoot(float x, float y, float z)
	{
		// A touch at screen point 700,100 followed by a release presses the fire button once.
		Harness.Type("look " + x + " " + y + " " + z, "wait 0.2", "touch 700 100", "release");
	}

	[Fact]
	public void FireButtonHitsBodyAndHeadAndAKillPays()
	{
		GameRef gr = Round(0, 1);
		MonsterCtrl m = RoundTests.Spawn("Monster1_0");
		m.af.canMove = false;
		Shoot(60, 1, 150);
		// A body hit takes 10 blood, from 100 to 90.
		Assert.Equal(90, m.bloodValue);
		Assert.Equal("29", gr.bulletNum.Text);
		Assert.Contains(gr.bulletEffect_Body, b => b.child.active);
		// The tracer ends at the hit.
		GunBullets t = gr.bullets.Single(b => b.gameObject.active);
		Assert.InRange(t.dist, 155, 162);
		Shoot(60, 5, 150);
		// The head hit costs 30, from 90 to 60.
		Assert.Equal(60, m.bloodValue);
		Assert.Contains(gr.bulletEffect_Head, b => b.child.active);
		// Holding the touch for 1.5 seconds keeps firing until the monster dies.
		Harness.Type("look 60 1 150", "wait 0.2", "touch 700 100", "wait 1.5", "release");
		Assert.True(m.isDead);
		Assert.Equal(10, GameSettings.game_Golds);
		// The kill was not a headshot, so no headshot is counted.
		Assert.Equal(0, GameSettings.headShotNum);
		Assert.Equal(10, GameSettings.game_Score);
		Assert.Equal("10", gr.scoreLabel.Text);
		Assert.DoesNotContain(m, gr.sc.monsters.Cast<MonsterCtrl>());
		Shoot(0, 60, 100);
		// Aimed at the sky, the tracer hits nothing and gets a distance of 10000.
		Assert.Equal(10000, gr.bullets.Single(b => b.gameObject.active).dist);
	}

	[Fact]
	public void TheWavesLastKillStartsTheNextLevel()
	{
		GameRef gr = Round(0, 1);
		MonsterCtrl last = RoundTests.Spawn("Monster1_6");
		last.af.canMove = false;
		last.thisT.position = new Vector3(0, 1, 40);
		foreach (MonsterBase mb in gr.m1.Take(6))
			mb.Attacked(1000);
		Harness.Type("wait 2.5");
		// The last monster of the wave is still alive, so the level has not advanced.
		Assert.Equal(1, GameSettings.game_Level);
		Harness.Type("look 0 5 40", "touch 700 100", "wait 1", "release", "wait 0.5");
		Assert.Equal(2, GameSettings.game_Level);
		// Golds total 80 after the seventh kill.
		Assert.Equal(20, GameSettings.game_Golds - 60);
		RoundTests.Spawn("Monster1_0").Attacked(1000);
		Assert.Contains("label Level = 2", Harness.Log);
		// Killed before the rest of its wave is out, it does not end level 2.
		Harness.Type("wait 0.5");
		Assert.Equal(2, GameSettings.game_Level);
	}

	[Fact]
	public void RocketsExplodeOnMonstersAndGun8Pierces()
	{
		GameRef gr = Round(5, 9);
		Assert.Same(gr.wc[5], gr.gu.wc);
		// a stands at z 40 and c at z 70.
		MonsterCtrl a = Still(1, 0, 0, 40), c = Still(1, 2, 0, 70);
		Shoot(0, 1, 40);
		Assert.Contains("RPG", Harness.Log);
		Assert.True(gr.rpgEffect.active);
		Assert.Single(gr.bombs, r => r.gameObject.active);
		Harness.Type("wait 1");
		Assert.True(a.isDead);
		Assert.Contains(gr.bombEffect, e => e.child.active);
		Assert.DoesNotContain(gr.bombs, r => r.gameObject.active);
		Harness.Type("GameUI Changebt_Click");
		Shoot(0, 1, 70);
		Harness.Type("wait 1");
		Assert.True(c.isDead);
		// The bullet count shown after firing with the second gun is 29.
		Assert.Equal("29", gr.bulletNum.Text);
		gr = Round(8, 0);
		a = Still(1, 0, 0, 30);
		MonsterCtrl b = Still(1, 1, 0, 60);
		Shoot(0, 1, 45);
		// The shot passes a at z 30 and reaches b at z 60, so gun 8 takes 50 from each.
		Assert.Equal(new int[] { 50, 50 }, new int[] { a.bloodValue, b.bloodValue });
		Harness.Type("GameUI Changebt_Click", "wait 0.3");
		Shoot(0, 1, 45);
		// After switching to gun 0, only the nearer monster is hit, for the 10 of a body shot.
		Assert.Equal(new int[] { 40, 50 }, new int[] { a.bloodValue, b.bloodValue });
	}

	[Fact]
	public void ReloadByHandAndWhenEmpty()
	{
		GameRef gr = Round(0, 1);
		Shoot(0, 60, 100);
		Harness.Type("GameUI Bulletbt_Click");
		// The magazine refills to 30 and the clip count reads 2.
		Assert.Equal(new Vector2(30, 2), gr.gu.wc.bulletAndClips);
		Assert.Equal("2", gr.clipNum.Text);
		Shoot(0, 60, 100);
		// Firing during the reload does nothing.
		Assert.Equal(30, gr.gu.wc.bulletAndClips.x);
		Harness.Type("wait 1", "GameUI Bulletbt_Click");
		// Reloading a full magazine leaves the clip count unchanged.
		Assert.Equal(2, gr.gu.wc.bulletAndClips.y);
		gr.gu.wc.BulletAndClips = new Vector2(1, 1);
		Shoot(0, 60, 100);
		Assert.Equal(0, gr.gu.wc.bulletAndClips.x);
		Harness.Type("wait 1.1");
		// Firing the last bullet reloads it automatically once a clip is left.
		Assert.Equal(new Vector2(30, 0), gr.gu.wc.bulletAndClips);
		gr.gu.wc.BulletAndClips = new Vector2(0, 0);
		Harness.Type("wait 1.1");
		// With no clips left, an empty magazine stays empty.
		Assert.Equal(new Vector2(0, 0), gr.gu.wc.bulletAndClips);
		// Guns 5 to 9 reload by hiding and showing the gun, and cannot fire meanwhile.
		gr = Round(7, 0);
		Shoot(0, 60, 100);
		Harness.Type("GameUI Bulletbt_Click");
		Shoot(0, 60, 100);
		Assert.Equal(30, gr.gu.wc.bulletAndClips.x);
		Harness.Type("wait 2");
		Shoot(0, 60, 100);
		Assert.Equal(29, gr.gu.wc.bulletAndClips.x);
	}

	[Fact]
	public void ChangeSwitchesBetweenTheTwoEquippedGuns()
	{
		GameRef gr = Round(0, 1);
		Shoot(0, 60, 100);
		Harness.Type("GameUI Changebt_Click");
		Assert.True(gr.wc[1].thisGun.active && !gr.wc[0].thisGun.active);
		Assert.Same(gr.wc[1], gr.gu.wc);
		// The gun icon animation follows the selected gun slot.
		Assert.Equal(1, gr.gunsicon.anim);
		Assert.Equal("30", gr.bulletNum.Text);
		Harness.Type("GameUI Changebt_Click");
		Assert.Same(gr.wc[0], gr.gu.wc);
		// Each gun keeps its own bullet count: 30 for the unfired gun, 29 for the first.
		Assert.Equal("29", gr.bulletNum.Text);
		gr = Round(3, -1);
		Harness.Type("GameUI Changebt_Click");
		// Equipped with (3, -1), Change leaves gun 3 selected.
		Assert.Same(gr.wc[3], gr.gu.wc);
		Assert.True(gr.wc[3].thisGun.active);
	}

	[Fact]
	public void AGrenadeHurtsTheMonstersNearWhereItLands()
	{
		GameRef gr = Round(0, 1);
		// Thrown at the ground 25 ahead, it lands near (0, -3, 20) and goes off there.
		MonsterCtrl a = Still(1, 0, 15, 20), b = Still(1, 1, -20, 30), c = Still(1, 2, 0, 60);
		Harness.Type("look 0 -3 25", "GameUI Granadebt_Click");
		// One throw uses a grenade and leaves 2.
		Assert.Equal(2, GameSettings.bombNum);
		Assert.True(gr.shouleiSkin.enabled);
		Harness.Type("wait 0.5");
		Assert.Single(gr.grenades, g => g.gameObject.active);
		Harness.Type("wait 1");
		Assert.True(a.isDead && b.isDead);
		// c, at z 60, is out of the blast and keeps all 100 blood.
		Assert.Equal(100, c.bloodValue);
		Assert.DoesNotContain(gr.grenades, g => g.gameObject.active);
		Assert.False(gr.shouleiSkin.enabled);
		GameSettings.bombNum = 0;
		Harness.Type("GameUI Granadebt_Click", "wait 1");
		Assert.DoesNotContain(gr.grenades, g => g.gameObject.active);
		// With no grenades, a throw sends nothing out and the count stays 0.
		Assert.Equal(0, GameSettings.bombNum);
		// A sixth throw at once finds every pooled grenade out and gives its grenade back.
		GameSettings.bombNum = 6;
		for (int i = 0; i < 6; i++)
			Harness.Type("GameUI Granadebt_Click");
		Harness.Type("wait 1");
		// Six throws spend five grenades, leaving 1.
		Assert.Equal(1, GameSettings.bombNum);
		Assert.DoesNotContain("error", Harness.Log);
	}

	[Fact]
	public void AHealthKitHealsFiftyUpToAHundred()
	{
		Round(0, 1);
		GameSettings.game_Life = 70;
		Harness.Type("GameUI Bloodbt_Click");
		// Healing from 70 by 50 is capped at 100.
		Assert.Equal(100, GameSettings.game_Life);
		GameSettings.game_Life = 30;
		Harness.Type("GameUI Bloodbt_Click");
		Assert.Equal(80, GameSettings.game_Life);
		Assert.Equal(1, GameSettings.propsNum);
		// This use, at life 80, spends the last kit, so the next one changes nothing.
		Harness.Type("GameUI Bloodbt_Click");
		GameSettings.game_Life = 20;
		Harness.Type("GameUI Bloodbt_Click");
		Assert.Equal(20, GameSettings.game_Life);
		Assert.Equal(0, GameSettings.propsNum);
	}

	[Fact]
	public void HeadshotKillsWithin15SecondsChainAndTheBestChainIsKept()
	{
		GameRef gr = Round(7, -1);
		// Stops every coroutine on gr.sc so none run during the chain.
		gr.sc.StopAllCoroutines();
		for (int i = 0; i < 4; i++)
			Still(1, i, -40 + 20 * i, 40);
		Shoot(-40, 5, 40);
		Assert.Equal(1, gr.addOnNum);
		Assert.Equal(0, gr.headPs.anim);
		// A headshot kill pays 20 golds.
		Assert.Equal(20, GameSettings.game_Golds);
		Shoot(-20, 5, 40);
		Assert.Equal("X  2", gr.addOnSt.Text);
		Assert.Equal(1, gr.headPs.anim);
		// The headshot panel shows from the second headshot in a chain.
		Assert.Equal(0, gr.headPanel.transform.position.x);
		Shoot(0, 5, 40);
		Assert.Equal(3, GameSettings.headShotNumInTime);
		Assert.Equal(1, gr.headPs.anim);
		Harness.Type("wait 15");
		Shoot(20, 5, 40);
		// After 15 seconds the chain restarts at 1, while the best chain of 3 is kept and all 4
		// headshots stay in the total.
		Assert.Equal(1, gr.addOnNum);
		Assert.Equal(3, GameSettings.headShotNumInTime);
		Assert.Equal(4, GameSettings.headShotNum);
	}
}
