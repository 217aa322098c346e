using UnityEngine;

/// <summary>
/// Empty component with no fields or behaviour.
/// </summary>
public class DataReader : MonoBehaviour {
}
