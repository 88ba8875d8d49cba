/*
 * Stores an integer, tagging, which the overridable GetTagging returns.
 */
using UnityEngine;

public class BasePoint : MonoBehaviour {

	public int tagging;

	public virtual int GetTagging() {
		return tagging;
	}
}
