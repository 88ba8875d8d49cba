/*
 * Tracks objective progress for the level saved under the Level preference. Start activates that
 * level's child group and caches its children, updateCount adds one per call, and Update sets
 * isTargetAchieved once the count reaches the level's target.
 */
using UnityEngine;

public class TargetObjectives : MonoBehaviour {

	public int[] levelTargetCount = { 1  , 2  , 3  , 4  , 5  , 6  , 7  , 8  , 9 , 10 ,11,12,13,14,15};
	private int count;
	public bool isTargetAchieved;
	private int currentLevel;
	private GameObject[] children;
	private int childrenCount;





	void Awake()
	{
		count = 0;
		isTargetAchieved = false;

	}

	void Start () {
		currentLevel = PlayerPrefs.GetInt ("Level");
		Debug.Log ("Current Level " + currentLevel);
		// Levels are 1-based, so level 3 uses child 2. Out-of-range levels cache nothing.
		if (currentLevel > 0 && currentLevel <= transform.childCount) {
		
			GameObject levelTargets = transform.GetChild (currentLevel - 1).gameObject;
			levelTargets.SetActive (true);
			childrenCount = levelTargets.transform.childCount;
			children = new GameObject[childrenCount];
			for (int i = 0; i < childrenCount; i++) {
				children [i] = levelTargets.transform.GetChild (i).gameObject;

			}
		}
	}
	
	// Update is called once per frame
	void Update () {
		if (currentLevel <= 0 || currentLevel > levelTargetCount.Length) {
			return;
		}
		// Level 3 needs levelTargetCount[2], which is 3 calls to updateCount.
		if(!isTargetAchieved && levelTargetCount[currentLevel-1]<=count)
		{
			isTargetAchieved = true;		

			Debug.Log ("Target Achieved");
		}
	}


	public void updateCount()
	{
		count++;
	}


	public Transform getNextObjective()
	{
		// Returns the first active child. With nothing cached, childrenCount is zero and null
		// comes back.
		for (int i = 0; i < childrenCount; i++) {
			if(children[i].activeSelf)
			{
				return children [i].transform;
			}
		}
		return null;
	}



}
