/*
 * Start gathers the children as levels, deactivates all of them, then activates the one named by
 * the one-based "Level" PlayerPrefs key. While enabled, the manager listens to the level and
 * objective events. A completed level saves HUD preferences and loads the "Game Over" scene;
 * levelFailed records the failure and shows the dialog.
 */
using UnityEngine;

public class LevelManager : MonoBehaviour {
	
	public GameObject[] levels ;
	public GameObject gameOverDialouge;
	public VehicleControl driveScript;
	public Arrow arrowScript;
	public Veichle_Manager veichleManager;
	private GameObject currentLevel;
    public HudCameraScript HUD;
	
	void Start () {
		Debug.Log("start called");
		levels = new GameObject[transform.childCount];
		for (int i = 0; i < transform.childCount; i++)
		{
			
			levels[i]= transform.GetChild(i).gameObject;
			
			// Everything starts inactive so that only the chosen level runs.
			levels[i].SetActive(false);
		}
		
		ActivateCurrentLevel();

		

		
		
	}
	void OnEnable()
	{
		Debug.Log("enabled called");
		Level.levelCompletedEvent += levelComplete;
		LevelObject.Objective_triggered += objectiveTriggerCallBack;
		LevelObject.Objective_Complete += ObjectiveCompletedCallBack;
	}
	
	void ActivateCurrentLevel()
	{
		int currentLevelNumber= PlayerPrefs.GetInt("Level");
		Debug.Log(PlayerPrefs.GetInt("Level"));
		Debug.Log("activating level number:"+currentLevelNumber);
		
		
		
		
		
		
		
		// The key must be from 1 to the child count; a stored 1 selects levels[0].
		currentLevel = levels[currentLevelNumber-1];
		currentLevel.SetActive(true);
	}
	
	void setArrow(){
		// Points the arrow at the first objective of the current level.
		arrowScript.target = currentLevel.GetComponent<Level>().objectives[0].transform;
	} 
	
	// Update is called once per frame
	void Update () {
		// The vehicle's control is fetched lazily and retried every frame until one is found.
		if(driveScript==null)
		{
			driveScript = veichleManager.getCurrentVeichle().GetComponent<VehicleControl>();
		}
	}

	void objectiveTriggerCallBack(GameObject obj)
	{
		Debug.Log("LevelManager --> objectiveTriggerCallBack() - objective Name "+obj.name);
	
    }

	void ObjectiveCompletedCallBack(GameObject obj)
	{
			Debug.Log("LevelManager --> ObjectiveCompletedCallBack() - objective Name " + obj.name);
		
	}


    public void levelComplete(GameObject obj)
    {
        HUD.setPrefrences();
        Application.LoadLevel("Game Over");

    }


    public void levelFailed(GameObject obj)
    {

        // The failure state is saved to PlayerPrefs before the dialog appears.
        PlayerPrefs.SetString("levelState", "falied");
        Debug.Log("LevelManager--> failed");
		gameOverDialouge.SetActive(true);

	}

	void OnDisable(){
		// These removals match the subscriptions in OnEnable, so the static events stop calling a
		// disabled manager.
		Level.levelCompletedEvent -= levelComplete;
		LevelObject.Objective_triggered -= objectiveTriggerCallBack;
		LevelObject.Objective_Complete -= ObjectiveCompletedCallBack;
	}



	
	public GameObject getCurrentLevel()
	{
		return currentLevel;
	}

	public SimpleDriveScript GetCurrentVehical(){
		return veichleManager.getCurrentVeichle().GetComponent<SimpleDriveScript>();
	}
	
}
