/*
 * Announces a CarCollider-tagged collider entering this trigger through the static DropPoint
 * event, passing this GameObject.
 */
using UnityEngine;
using System;

public class Point : BasePoint
{
	

	void OnTriggerEnter(Collider collider)
	{
		if (collider.transform.tag == "CarCollider") {
			// Skipped when no handler is subscribed.
			if (DropPoint != null)
				DropPoint (this.gameObject);
		}
	}

	public override int GetTagging()
	{
		return base.GetTagging();
	}
	/// <summary>
	/// Static, so one subscription receives drops from every Point.
	/// </summary>
	public static event Action<GameObject> DropPoint;
}
