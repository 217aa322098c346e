using UnityEngine;

/// <summary>
/// Pooled tracer: while active it flies along tr.forward and deactivates itself once it has
/// gone dist.
/// </summary>
public class GunBullets : MonoBehaviour {
	public Transform tr;
	public float dist;
	private float speed = 1000;
	private float gone;

	void Update()
	{
		float step = speed * Time.deltaTime;
		tr.position += tr.forward * step;
		gone += step;
		if (gone >= dist)
		{
			gone = 0;
			gameObject.SetActiveRecursively(false);
		}
	}

	public void Init(int gunID)
	{
		gone = 0;
	}
}
