using UnityEngine;

/// <summary>
/// On each pooled stone and poison that monsters of kinds 8 and 4 throw: shot down (Killed) or
/// on the ground it leaves the stone effect, on the player it hits as a monster's attack does,
/// and either way it goes back to its pool.
/// </summary>
public class ThrowObjectCtrl : MonoBehaviour {
	public GameRef gr;
	private string poolTag;

	void Awake()
	{
		// The throw tags it "Stone"; back in the pool it has its own tag again.
		poolTag = tag;
	}

	public void Killed()
	{
		gr.stoneEffect.Init(transform.position);
		BackToPool();
	}

	void OnTriggerEnter(Collider other)
	{
		if (other.name == "ARCamera")
		{
			other.SendMessage("Attacked", SendMessageOptions.DontRequireReceiver);
			BackToPool();
		}
		else if (other.name == "Ground")
		{
			Killed();
		}
	}

	void BackToPool()
	{
		tag = poolTag;
		rigidbody.isKinematic = true;
		rigidbody.velocity = Vector3.zero;
		gameObject.SetActiveRecursively(false);
	}
}
