using UnityEngine;

/// <summary>
/// Holds only inspector-set values. Nothing shown here reads them.
/// </summary>
public class PlayerFire : MonoBehaviour {
	public float fireStrength = 500f;
	public Color nextColor = Color.red;
}
