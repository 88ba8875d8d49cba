/*
 * Pause menu. Start binds the Resume, Home and Restart button fields from children with those
 * names, and SetActive shows or hides the whole dialog.
 */
using UnityEngine;

public class PauseDialog : MonoBehaviour {

    //buttons and textmeshes

    public DialogButton ResumeButton;
    public DialogButton HomeButton;
    public DialogButton RestartButton;
    void Start () {
     
        ResumeButton = transform.FindChild("ResumeButton").GetComponent<DialogButton>();
        HomeButton = transform.FindChild("HomeButton").GetComponent<DialogButton>();
        RestartButton = transform.FindChild("RestartButton").GetComponent<DialogButton>();
	}

    public void SetActive(bool isActive)
    {
        transform.gameObject.SetActive(isActive);
    }
}
