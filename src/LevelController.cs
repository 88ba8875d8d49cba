/*
 * Runs one level of a truck game: the children of this object are the levels, and the level number
 * saved under the "Level" preference picks which one is shown. Start hides every level, then
 * initLevels turns the chosen level's active children, other than "StartPosition", into an ordered
 * list of waypoints, hides them and reveals the first. The truck is then moved to that level's
 * "StartPosition". Other scripts advance objectives with enableNextObjective and read
 * getCurrentWaypoint, while getNextText and getCurrentText step through the objective texts that
 * initTexts picks for the same level.
 */
using System;
using UnityEngine;

public class LevelController : MonoBehaviour
{

    public bool isFuelComplete = false;
    public bool isRepairDone = false;
    public bool isSleepDone = false;
    public bool isStartDone = false;
    public bool isEndDone = false;
    string[] texts;
    int textArrayLength;
    public bool isComplete;
    /// <summary>
    /// Number of filled slots in wayPoints, which can be fewer than the array's length when some
    /// children were inactive.
    /// </summary>
    int waypointsLength;
    public int waypointIndex;    
    GameObject[] wayPoints;
    public bool[] loadingLevels;
    public Transform[] truckLocations;
    public GameObject[] levels;
    public GameObject[][] levelDetails;
    public String[][] levelTexts;
    public GameObject[] trucks;
    public GameObject hudCamera;
    private HudCameraScript hudCameraScript;
    public int currentLevel;
    private Transform endStop ;
    private bool firstTimeSet = false;
    /// <summary>
    /// -1 means no text has been read yet; getNextText moves it up to at most texts.Length - 1.
    /// </summary>
    private int currentTextIndex = -1;

    /// <summary>
    /// Called on level awake
    /// </summary>
    void Awake()
    {
       // Levels are numbered from 1, so the saved value must lie between 1 and the number of child
       // levels; every lookup uses currentLevel-1.
       currentLevel = PlayerPrefs.GetInt("Level");

    }
	// Use this for initialization
    /// <summary>
    /// Called on level start
    /// </summary>
	void Start () {
        // Level N is child N-1 of this object, in sibling order.
        levels = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            levels[i] = transform.GetChild(i).gameObject;

            // Hiding every level first leaves only the one that initLevels turns on visible.
            levels[i].SetActive(false);
            
        }
        firstTimeSet = false;
        currentLevel = PlayerPrefs.GetInt("Level");
        hudCameraScript = hudCamera.GetComponent<HudCameraScript>();
        initLevels();
        // FindChild looks only at direct children, so each level needs a child named exactly
        // "StartPosition" to place the truck.
        Transform startpos = (levels[currentLevel-1].transform.FindChild("StartPosition"));
        hudCameraScript.Truck.transform.position = startpos.transform.position;
        hudCameraScript.Truck.transform.rotation = startpos.transform.rotation;
        Debug.Log("" + loadingLevels[currentLevel-1]);
        Debug.Log("" + hudCameraScript.Truck.name);
	}
	
	// Update is called once per frame
    /// <summary>
    /// Called each frame while the game level is loaded
    /// </summary>
	void Update () {
        activateEndStop();
        // isComplete is only ever set to true here, never back to false.
        if (waypointIndex >= waypointsLength)
        {
            isComplete = true;
        }
	}

    public void initLevels()
    {
        levels[currentLevel-1].SetActive(true);
        // One slot fewer than the child count, on the assumption that one child is StartPosition;
        // filling relies on waypointsLength being zero on entry, since it doubles as the next free
        // slot.
        wayPoints = new GameObject[levels[currentLevel-1].transform.childCount-1];
        // Waypoints are taken in sibling order, and inactive children are skipped so they never
        // become objectives. Example: children StartPosition, A, B (inactive), C give wayPoints
        // [A, C, null] and waypointsLength 2.
        for (int i = 0; i < levels[currentLevel-1].transform.childCount; i++)
        {
            if (levels[currentLevel-1].transform.GetChild(i).name != "StartPosition")
            {

                if (this.levels[currentLevel-1].transform.GetChild(i).gameObject.activeSelf)
                {
                    wayPoints[waypointsLength] = levels[currentLevel-1].transform.GetChild(i).gameObject;
                    // Each collected waypoint is hidden so objectives appear one at a time; the
                    // post-increment moves on to the next free slot.
                    wayPoints[waypointsLength++].SetActive(false);
                }
            }
        }
        

        Debug.Log("Way Point Length = " + waypointsLength);
        waypointIndex = 0;
        // Only the first waypoint is shown here; later ones are revealed by enableNextObjective.
        wayPoints[waypointIndex].SetActive(true);
    }
    public void activateEndStop()
    {
       
    }

    public void activateNextLevel()
    {
    }

    public void enableNextObjective()
    {
        Debug.Log(" Way Point Index  " + waypointIndex);
        // Reveals the next waypoint without hiding the current one, and stops at the last: with
        // three waypoints the index goes 0 to 1 to 2, and further calls leave it at 2.
        if (waypointIndex < waypointsLength-1)
        {
                wayPoints[++waypointIndex].SetActive(true);
           
        }
        Debug.Log(" Way Point Index AfterWards  " + waypointIndex);
    }

    public GameObject getCurrentWaypoint()
    {
        // Returns null once the index has reached the number of filled waypoints.
        if (waypointIndex < waypointsLength)
        {
            return wayPoints[waypointIndex];
        }

        return null;
    }
    public String getCurrentText()
    {
        
        // Expects getNextText to have run at least once, as the index starts at -1, and texts to
        // have been filled by initTexts.
        if (currentTextIndex == texts.Length)
        {
            return String.Empty;
        }
        return texts[currentTextIndex];
        
    }

    public String getNextText()
    {
        // Advances and returns the next text until the last one; after that it returns an empty
        // string and leaves the index on the last text. Example with two texts: texts[0], then
        // texts[1], then "".
        if (currentTextIndex < texts.Length - 1)
        {
            return texts[++currentTextIndex];
        }
        
        return System.String.Empty;
    }

    /// <summary>
    /// Keyed on currentLevel-1, as the levels are. Any level outside 1–15 leaves texts unchanged,
    /// which is null if nothing set it before.
    /// </summary>
    public void initTexts()
    {
        // Each case replaces texts but leaves currentTextIndex as it is, so reading continues from
        // the old position in the new array.
        switch (currentLevel - 1)
        {
            case 0:
                texts = new String[1];
                texts[0] = "Drive to Fuel Depot to Get Fuel";
                break;

            case 1:
                texts = new String[1];
                texts[0] = "Drive to Fuel Station to Deliver Fuel";
                break;

            case 2:
                texts = new String[2];
                texts[0] = "Drive to Fuel Depot to Get Fuel";
                texts[1] = "Get Some Sleep";
                break;

            case 3:
                texts = new String[2];
                texts[0] = "Repair Your Truck From Repair Shop";
                texts[1] = "Drive to Fuel Station to Deliver Fuel";
                break;

            case 4:
                texts = new String[2];
                texts[0] = "Drive to Fuel Depot to Get Fuel";
                texts[1] = "Drive to Fuel Station to Deliver Fuel";
                break;

            case 5:
                texts = new String[2];
                texts[0] = "Repair Your Truck From Repair Shop";
                texts[1] = "Drive to Fuel Depot to Get Fuel";
                break;

            case 6:
                texts = new String[2];
                texts[0] = "Get Some Sleep";
                texts[1] = "Drive to Fuel Station to Deliver Fuel";
                break;

            case 7:
                texts = new String[2];
                texts[0] = "Drive to Fuel Depot to Get Fuel";
                texts[1] = "Drive to Fuel Station to Deliver Fuel";
                break;

            case 8:
                texts = new String[3];
                texts[0] = "Repair Your Truck From Repair Shop";
                texts[1] = "Drive to Fuel Depot to Get Fuel";
                texts[2] = "Drive to Fuel Station to Deliver Fuel";
                break;

            case 9:
                texts = new String[3];
                texts[0] = "Drive to Fuel Depot to Get Fuel";
                texts[1] = "Get Some Sleep";
                texts[2] = "Drive to Fuel Station to Deliver Fuel";
                break;

            case 10:
                texts = new String[3];
                texts[0] = "Drive to Fuel Depot to Get Fuel";
                texts[1] = "Get Some Sleep";
                texts[2] = "Drive to Fuel Station to Deliver Fuel";
                break;

            case 11:
                texts = new String[3];
                texts[0] = "Repair Your Truck From Repair Shop";
                texts[1] = "Drive to Fuel Depot to Get Fuel";
                texts[2] = "Drive to Fuel Station to Deliver Fuel";
                break;

            case 12:
                texts = new String[3];
                texts[0] = "Get Some Sleep";
                texts[1] = "Drive to Fuel Depot to Get Fuel";
                texts[2] = "Drive to Fuel Station to Deliver Fuel";
                break;

            case 13:
                texts = new String[4];
                texts[0] = "Repair Your Truck From Repair Shop";
                texts[1] = "Get Some Sleep";
                texts[2] = "Drive to Fuel Depot to Get Fuel";
                texts[3] = "Drive to Fuel Station to Deliver Fuel";
                break;

            case 14:
                texts = new String[4];
                texts[0] = "Repair Your Truck From Repair Shop";
                texts[1] = "Get Some Sleep";
                texts[2] = "Drive to Fuel Depot to Get Fuel";
                texts[3] = "Drive to Fuel Station to Deliver Fuel";
                break;

        }
    }
}
