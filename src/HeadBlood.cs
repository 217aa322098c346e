using UnityEngine;

/// <summary>
/// The blood burst of a monster's head: hidden by Init, shown by Play on a headshot kill.
/// </summary>
public class HeadBlood : MonoBehaviour {
	public GameObject blood;

	public void Init()
	{
		blood.SetActiveRecursively(false);
	}

	public void Play()
	{
		blood.SetActiveRecursively(true);
	}
}
