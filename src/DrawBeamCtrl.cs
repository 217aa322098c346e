using UnityEngine;

/// <summary>
/// The beam of the old laser shot; endT is the monster it ends on.
/// </summary>
public class DrawBeamCtrl : MonoBehaviour {
	public Transform endT;
}
