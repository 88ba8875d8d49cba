using UnityEngine;

public class SetArrowTarget : MonoBehaviour {

	public Arrow arrowScipt;
	public LevelManager levelManager;

	// Use this for initialization
	void Start () {
	}
	
	// Update is called once per frame
	void Update () {
		GameObject level = levelManager.getCurrentLevel();
		if (level != null && level.GetComponent<LinkedLevels>() != null) {
			GameObject objective = level.GetComponent<LinkedLevels>().getCurrentObjective();
			if (objective != null) {
				arrowScipt.target = objective.transform;
			}
		}
	}
}
