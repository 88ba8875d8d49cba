/*
 * Displays the objective strip. Start picks the opening text from the saved "Level" value; levels
 * 1 to 15 each have a line, and any other value leaves the text as authored. While enabled, the
 * strip listens to the static LevelObject.Objective_Complete event and replaces its text with the
 * completed objective's ObjectiveText, playing its animation unless that objective is the last. It
 * sets helpShown when a PickPointObjective leads to a CraneObjective, and stipHidden clears it
 * again.
 */
using UnityEngine;

public class ObjectiveStrip : MonoBehaviour {
	public TextMesh textMesh;
    private bool helpShown;
    private GameObject helpObject;
	// Use this for initialization
	void Start () {
		int level = PlayerPrefs.GetInt("Level");
		switch(level) 
		{ 
			case 1:
                textMesh.text = "Objective: Drive to shopping mall. ";
				break;
			case 2:
				textMesh.text = "Objective: Drive to bank";
				break;
			case 3:
				textMesh.text = "Objective: Drive To Point ";
				break;
			case 4:
				textMesh.text = "Objective:\tDrive to shopping mall.";
				break;
			case 5:
				textMesh.text = "Objective: Refuel car. ";
				break;
			case 6:
				textMesh.text = "Objective: Drive to home.";
				break;
		    case 7:
				textMesh.text = "Objective:\tDrive to shopping mall, ";
				break;
			case 8:
				textMesh.text = "Objective:\tDrive to bank";
				break;
			case 9:
				textMesh.text = "Objective:\tRefuel car";
				break;
			case 10:
				textMesh.text = "Objective:\tDrive to bank";
				break;
			case 11:
				textMesh.text = "Objective: Drive to office";
				break;
			case 12:
				textMesh.text = "Objective: Drive to hospital pick friend";
				break;
			case 13:
				textMesh.text = "Objective: Drive to bank";
				break;
			case 14:
				textMesh.text = "Objective: Drive to office";
				break;
			case 15:
				textMesh.text = "Objective: Drive to shopping mall";
				break;
			default:
				break;
		}
	}

	/// <summary>
	/// Subscribing here and unsubscribing in OnDisable keep the static event from calling a
	/// disabled strip and stop re-enabling from adding a second handler.
	/// </summary>
	void OnEnable()
	{
		LevelObject.Objective_Complete += showObjectiveComplete;
	}

	// Update is called once per frame
	void Update () {
	
	}

	private void showObjectiveComplete(GameObject objective)
	{

		LevelObject levelObject = objective.GetComponent<LevelObject>();
        if (!levelObject.isLastObjective) {
            GetComponent<Animation>().Play();
        }
		textMesh.text = levelObject.ObjectiveText;
		Debug.Log("showing objecitve completed strip:::"+levelObject.ObjectiveText+" objective name:"+levelObject.GetType().Name);
        // These checks compare exact runtime class names as strings, so a subclass with a
        // different name will not match.
        if (levelObject.GetType().Name == "PickPointObjective") {
            Debug.Log("showing objecitve help PickPointObjective");
            PickPointObjective p = objective.GetComponent<PickPointObjective>();

            if (p.next != null) {
                // next is a GameObject, so its LevelObject component is fetched and the exact type
                // of that component is tested.
                if (p.next.GetComponent<LevelObject>().GetType().Name == "CraneObjective") {
                    Debug.Log("showing objecitve help for next obective RemoveIceObjective");
                    helpShown = true;
                }
            }
        }
        if (levelObject.GetType().Name == "RemoveIceObjective")
        {
            Debug.Log("showing objecitve help RemoveIceObjective");
        }
        if (levelObject.GetType().Name == "CraneObjective")
        {
            Debug.Log("showing objecitve help CraneObjective");
        }
       
	}

    void OnDisable() {
        LevelObject.Objective_Complete -= showObjectiveComplete;
        GetComponent<Animation>().Stop();
    }
    /// <summary>
    /// Does nothing unless helpShown is set; helpObject is hidden only when one is assigned.
    /// </summary>
    public void stipHidden() {
        Debug.Log("Objective strip hidden now show help if needed");
        if (helpShown) {
            if (helpObject != null) {
                helpObject.SetActive(false);
            }
            helpShown = false;
        }
        
    }
}
