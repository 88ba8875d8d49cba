/*
 * Raises TouchDown_Click_Event with its own GameObject when OnMouseDown arrives; with no
 * subscriber, nothing happens.
 */
using UnityEngine;
using System;

public class DialogButton : MonoBehaviour {

	public event Action<GameObject> TouchDown_Click_Event;

	void OnMouseDown () {
		if (TouchDown_Click_Event != null) {
			TouchDown_Click_Event(this.gameObject);
		}
	}

	public void SetActive(bool isActive) {
		gameObject.SetActive(isActive);
	}
}
