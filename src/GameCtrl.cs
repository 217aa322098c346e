using UnityEngine;

/// <summary>
/// Holds the scene's GameRef; it has no behaviour of its own.
/// </summary>
public class GameCtrl : MonoBehaviour {
	public GameRef gr;
	
	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
