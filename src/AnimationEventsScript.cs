using UnityEngine;
using System;

public class AnimationEventsScript : MonoBehaviour {

	public event Action<GameObject> progressBarFinished_Event;

	// Called by the event at the end of the progress clip.
	public void progressBarFinished () {
		if (progressBarFinished_Event != null) {
			progressBarFinished_Event(this.gameObject);
		}
	}
}
