/*
 * Holds one shared static counter, kk, which starts at zero.
 */
using UnityEngine;

public class PlayMovie : MonoBehaviour {

    public static int kk = 0;
}
