using UnityEngine;

/// <summary>
/// Base of the pooled monsters: the figures SpawnCtrl fills from MonsterData1 and the calls
/// that MonsterCtrl overrides.
/// </summary>
public class MonsterBase : MonoBehaviour {
	public int id; //怪物种类 1..10
	public bool isDead;
	public int bloodValue, originalBloodValue;
	public float speed, originalSpeed;
	public int coins, originalCoins;
	public int attackValue, originalAttackValue;
	public float attackSpeed; //攻击间隔
	public float attackRange;
	public Transform thisT;
	public string walk; //行走动画名
	public Seeker sk;
	// Score for killing each kind; index 0 is unused.
	public int[] scoreByMonId = new int[11] {0, 10, 20, 30, 40, 50, 60, 70, 80, 90, 100};

	public virtual void Init(){}
	public virtual void ReInit(){}
	public virtual void Attacked(int consume){}
	public virtual void Attacked(int consume, bool isBomb){}
}
