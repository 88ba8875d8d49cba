/*
 * Finds the RateButton and RateLaterButton children at start, shows or hides both together, and
 * can hide the whole dialog object.
 */
using UnityEngine;

public class RateUsDialog : MonoBehaviour {

	public DialogButton RateUsButton;
	public DialogButton RateLaterButton;

	void Start () 
	{
		RateUsButton = transform.FindChild ("RateButton").GetComponent<DialogButton> ();
		RateLaterButton = transform.FindChild ("RateLaterButton").GetComponent<DialogButton> ();
	}


	public void Disable()
	{
		// Each button is tested before use, so a missing one is skipped.
		if (RateUsButton) 
		{
			RateUsButton.SetActive (false);
		}

		if (RateLaterButton) {
			RateLaterButton.SetActive (false);
		}
	}


	public void Enable()
	{
		if (RateUsButton) 
		{
			RateUsButton.SetActive (true);
		}

		if (RateLaterButton) {
			RateLaterButton.SetActive (true);
		}
	}


	public void SetActive(bool isActive)
	{
		transform.gameObject.SetActive (isActive);
	}
}
