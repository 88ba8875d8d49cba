/*
 * Holds a level button's zero-based index and its lock flag.
 */
using UnityEngine;

public class LevelCheck : MonoBehaviour {
	public int tagging;
    public bool isLocked = true;

	void Start () {
	}
}
