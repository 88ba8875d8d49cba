/*
 * Objective popup with a close button. Start takes the button from a child and the text mesh from
 * a scene-wide name search, and SetText writes the objective into that mesh.
 */
using UnityEngine;

public class ObjectiveDialog : MonoBehaviour {
    //buttons and textmeshes

    public DialogButton CrossButton;
    public TextMesh text_objective;
    void Start () {
        CrossButton = transform.FindChild("CrossButton").GetComponent<DialogButton>();
        text_objective = GameObject.Find("text_objective").GetComponent<TextMesh>();
	}

    public void SetActive(bool isactive)
    {
        transform.gameObject.SetActive(isactive);
    }
    public void SetText(string text)
    {
        text_objective.text = text;
    }

}
