using UnityEngine;
using System.Collections;

/// <summary>
/// Pooled effect: child is inactive while free; Init shows it at a point and frees it after
/// one second.
/// </summary>
public class Bomb : MonoBehaviour {
	public GameObject child;

	public void Init(Vector3 point)
	{
		transform.position = point;
		child.SetActiveRecursively(true);
		StartCoroutine(Hide());
	}

	IEnumerator Hide()
	{
		yield return new WaitForSeconds(1);
		child.SetActiveRecursively(false);
	}
}
