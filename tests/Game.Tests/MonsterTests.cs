/*
 * Tests monster behaviour in MainGame2. RoundTests.Put and Spawn place or wait for pooled
 * monsters. The cases cover walking to and hitting the player, the throws of kinds 8 and 4, the
 * bomber's blast, deaths and their rewards, the AR dog's path, and saving and restoring live
 * monsters through PlayerPrefs. Most figures come from Put's level-1 values: 100 blood, speed 10,
 * attack 10, range 15, 10 coins.
 */
using System.Linq;
using UnityEngine;
using Xunit;

// Monsters walking, attacking, throwing, exploding and dying, and saved monsters, in MainGame2.
public class MonsterTests
{
	/// <summary>
	/// Measures to (0, 2, 0), the point these tests treat as the player's place.
	/// </summary>
	static float Dist(MonsterCtrl m) { return Vector3.Distance(m.thisT.position, new Vector3(0, 2, 0)); }

	[Fact]
	public void MonstersWalkToThePlayerAndHitOnContact()
	{
		Harness.Open("MainGame2");
		MonsterCtrl m = RoundTests.Spawn("Monster1_0");
		float d = Dist(m);
		Harness.Type("wait 2");
		// Two seconds at speed 10 cover about 20, so the distance must drop by 17 to 22.
		Assert.InRange(Dist(m), d - 22, d - 17);
		// A hit stops it for the attacked clip; it walks on at its speed times gr.addSpeed.
		m.Attacked(10);
		Harness.Type("wait 1.1");
		// Speed 15 after the hit means gr.addSpeed is 1.5 with speed 10.
		Assert.Equal(15f, m.af.speed);
		// The distance from (0, 1, 14) to (0, 2, 0) is about 14.04, inside the attack range of 15.
		m.thisT.position = new Vector3(0, 1, 14);
		Harness.Type("wait 1");
		Assert.Equal(100, GameSettings.game_Life);
		Assert.True(m.thisAnim.IsPlaying("attack"));
		Harness.Type("wait 0.6");
		// Each hit takes the attack value 10, and the bar shows life out of 100.
		Assert.Equal(90, GameSettings.game_Life);
		Assert.Contains("bar Life = 0.9", Harness.Log);
		Harness.Type("wait 3");
		Assert.Equal(80, GameSettings.game_Life);
	}

	/// <summary>
	/// A pooled throw is inactive, kinematic and untagged; one in flight is tagged Stone.
	/// </summary>
	static bool InPool(Transform t) { return !t.gameObject.active && t.rigidbody.isKinematic && t.tag == "Untagged"; }

	[Fact] // a throw that lands on the ground, is shot down or reaches the player goes back to its pool
	public void KindsFourAndEightThrowFromAfar()
	{
		Harness.Open("MainGame2");
		GameRef gr = Harness.Get<GameRef>("GameRef");
		// Stopping the spawner's coroutines keeps other monsters out, so only the four put here
		// throw.
		gr.sc.StopAllCoroutines();
		RoundTests.Put(8, 0, 0, 100).af.canMove = false;
		RoundTests.Put(8, 1, -40, 100).af.canMove = false;
		RoundTests.Put(8, 2, 20, 20).af.canMove = false;
		RoundTests.Put(4, 0, -30, 100).af.canMove = false;
		Harness.Type("wait 1.9");
		// Single also proves exactly one poison is in flight after 1.9 s.
		Transform poison = gr.poisons.Single(p => p.gameObject.active && !p.rigidbody.isKinematic && p.tag == "Stone");
		Assert.Single(gr.stones, s => s.gameObject.active && s.parent == ((MonsterCtrl)gr.m8[0]).hand1);
		// One stone is still in m8[0]'s hand, and one other stone is active.
		Assert.Equal(2, gr.stones.Count(s => s.gameObject.active));
		// A poison that misses falls on the ground.
		poison.rigidbody.velocity = new Vector3(0, -40, 0);
		Harness.Type("wait 0.3");
		Assert.True(InPool(poison));
		Assert.True(gr.stoneEffect.child.active);
		Harness.Type("wait 2");
		Transform stone = gr.stones[0], other = gr.stones[1];
		Assert.True(stone.parent == null && stone.tag == "Stone" && stone.rigidbody.velocity.z < -30);
		// Shot down: aimed where it will be after the frame of the look.
		Vector3 p = stone.position + (stone.rigidbody.velocity + new Vector3(0, -9.81f, 0) / 30) / 30;
		Harness.Type("look " + p.x + " " + p.y + " " + p.z, "touch 700 100", "release");
		Assert.True(InPool(stone) && gr.stoneEffect.child.active);
		Assert.DoesNotContain("no receiver", Harness.Log);
		Assert.Equal(100, GameSettings.game_Life);
		Harness.Type("wait 2");
		// The other stone reaches the player, goes back to its pool and costs 10 life.
		Assert.True(InPool(other));
		Assert.Equal(90, GameSettings.game_Life);
		Assert.Contains("bar Life = 0.9", Harness.Log);
	}

	[Fact]
	public void TheBomberExplodesOnThePlayerAndTheMonstersNearIt()
	{
		Harness.Open("MainGame2");
		GameRef gr = Harness.Get<GameRef>("GameRef");
		MonsterCtrl bomber = RoundTests.Put(3, 0, 0, 12);
		MonsterCtrl near = RoundTests.Put(1, 0, 15, 20), far = RoundTests.Put(1, 1, 40, 100);
		MonsterCtrl at40 = RoundTests.Put(3, 1, 0, 40), at60 = RoundTests.Put(3, 2, 0, 60);
		near.af.canMove = far.af.canMove = at40.af.canMove = at60.af.canMove = false;
		// Shot bombers explode too; only those within 45 hurt the player.
		at40.Attacked(1000);
		at60.Attacked(1000);
		Harness.Type("wait 1");
		Assert.False(bomber.gameObject.active);
		Assert.Equal(80, GameSettings.game_Life);
		Assert.True(near.isDead);
		Assert.False(far.isDead);
		Assert.Contains("Bomb", Harness.Log);
		Assert.Contains(gr.bombEffect, e => e.child.active);
		Assert.Equal(100, GameSettings.game_Score);
		// Only far remains in the spawner's list; the bombers and near are gone from it.
		Assert.Equal(new MonsterBase[] { far }, gr.sc.monsters.Cast<MonsterBase>());
	}

	[Fact]
	public void AMonsterDiesAndLeavesThePool()
	{
		Harness.Open("MainGame2");
		GameRef gr = Harness.Get<GameRef>("GameRef");
		MonsterCtrl a = RoundTests.Put(1, 0, 0, 60), b = RoundTests.Put(2, 0, 20, 60);
		a.Attacked(1000);
		// A second hit on a dead monster pays nothing more, so golds stay at one kill's 10.
		a.Attacked(1000);
		Assert.Equal("Finish", a.tag);
		Assert.Equal(10, GameSettings.game_Golds);
		// The Update backstop: blood set to 0 from outside.
		b.bloodValue = 0;
		Harness.Type("wait 0.3");
		Assert.True(b.isDead);
		// killMonNum counts both deaths, and with the list empty the level is still 1.
		Assert.Equal(2, GameSettings.killMonNum);
		Assert.Equal(30, GameSettings.game_Score);
		Assert.Empty(gr.sc.monsters);
		Assert.Equal(1, GameSettings.game_Level);
		Harness.Type("wait 2");
		// Two seconds later both are inactive, back in their pool.
		Assert.False(a.gameObject.active || b.gameObject.active);
	}

	[Fact]
	public void InARTheDogWalksItsFixedPoints()
	{
		Harness.Open("MainGame2");
		// isAr is set before reloading, so the new round is built in AR mode.
		Loading.isAr = true;
		Harness.Type("load MainGame2", "");
		MonsterCtrl dog = RoundTests.Put(5, 0, 40, 100), man = RoundTests.Put(1, 0, 40, 100);
		Harness.Type("wait 0.5");
		Assert.False(dog.af.canSearch);
		// In AR the dog moves to larger x while the kind-1 monster at the same place heads toward
		// x 0. Without AR the dog heads toward x 0 as well.
		Assert.True(dog.thisT.position.x > 41, dog.thisT.position.ToString());
		Assert.True(man.thisT.position.x < 39);
		Harness.Open("MainGame2");
		dog = RoundTests.Put(5, 0, 40, 100);
		Harness.Type("wait 0.5");
		Assert.True(dog.thisT.position.x < 39);
	}

	[Fact]
	public void LiveMonstersAreSavedAndRestored()
	{
		Harness.Open("MainGame2");
		SpawnCtrl sc = Harness.Get<SpawnCtrl>("SpawnCtrl");
		// With nothing saved, ResetMonsters leaves the list empty; after the reload it rebuilds
		// the saved monsters.
		sc.ResetMonsters();
		Assert.Empty(sc.monsters);
		MonsterCtrl a = RoundTests.Put(2, 0, 10, 50);
		// The dead one is not saved, so MonsterNum is 2 and index 1 is the kind-1 monster at x -20
		// with 40 blood.
		RoundTests.Put(1, 0, 0, 60).isDead = true;
		RoundTests.Put(1, 1, -20, 70).bloodValue = 40;
		a.bloodValue = 70;
		sc.SaveMonsters();
		Assert.Equal(2, PlayerPrefs.GetInt("MonsterNum"));
		Assert.Equal(new int[] { 2, 70, 1, 40 }, new int[] { PlayerPrefs.GetInt("MonsterID0"), PlayerPrefs.GetInt("MonsterBlood0"), PlayerPrefs.GetInt("MonsterID1"), PlayerPrefs.GetInt("MonsterBlood1") });
		Assert.Equal(-20, PlayerPrefs.GetFloat("MonsterPos1_X"));
		Assert.Equal(10f, PlayerPrefs.GetFloat("MonsterSpeed0"));
		Harness.Type("load MainGame2", "");
		sc = Harness.Get<SpawnCtrl>("SpawnCtrl");
		sc.ResetMonsters();
		MonsterCtrl[] back = sc.monsters.Cast<MonsterCtrl>().ToArray();
		Assert.Equal(2, back.Length);
		// originalBloodValue is 120 rather than Put's 100, while blood is the saved 70.
		Assert.Equal(new int[] { 2, 70, 120 }, new int[] { back[0].id, back[0].bloodValue, back[0].originalBloodValue });
		Assert.Equal(new Vector3(-20, 1, 70), back[1].thisT.position);
		Assert.Equal(40, back[1].bloodValue);
		// The restored monster is a different object from the one saved before the reload.
		Assert.NotSame(a, back[0]);
		// Forty damage takes the restored 40 blood to 0, so the monster dies and leaves the list.
		back[1].Attacked(40);
		Harness.Type("wait 0.3");
		Assert.Single(sc.monsters);
	}
}
