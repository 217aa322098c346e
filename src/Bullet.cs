using UnityEngine;

/// <summary>
/// Pooled bullet hit effect, on the ground, a body or a head; it works as Bomb does.
/// </summary>
public class Bullet : Bomb {
}
