using UnityEngine;

/// <summary>
/// On each thrown grenade and rocket: when it touches a monster or the ground, or its fuse runs
/// out, it plays a free bomb effect, hits every live monster within 30 units and goes back to its
/// pool.
/// </summary>
public class BombExplode : MonoBehaviour {
	public GameRef gr;
	public float fuse = 3;
	private float count;

	void Update()
	{
		count += Time.deltaTime;
		if (count >= fuse)
		{
			Explode();
		}
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.tag == "monster" || other.name == "Ground")
		{
			Explode();
		}
	}

	void Explode()
	{
		foreach (Bomb b in gr.bombEffect)
		{
			if (!b.child.active)
			{
				b.Init(transform.position);
				break;
			}
		}
		// The same figures as MonsterCtrl.PlayBomb: 100 damage within 30 units.
		foreach (MonsterBase mb in gr.sc.monsters)
		{
			if (!mb.isDead && Vector3.Distance(transform.position, mb.thisT.position) < 30)
			{
				mb.Attacked(100, true);
			}
		}
		count = 0;
		rigidbody.isKinematic = true;
		rigidbody.velocity = Vector3.zero;
		gameObject.SetActiveRecursively(false);
	}
}
