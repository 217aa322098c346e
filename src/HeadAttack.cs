/*
 * Passes head-shot and hit messages sent to this object on to its MonsterCtrl.
 */
using UnityEngine;

public class HeadAttack : MonoBehaviour {
	public MonsterCtrl mc;//怪兽控制器
	public void HeadShot(int attackForce)//射击爆头
	{
		mc.HeadShot(attackForce );
	}
	public void Attacked(int attackForce)//被攻击人物掉血
	{
		mc.Attacked (attackForce);
	}
}
