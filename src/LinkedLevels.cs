/*
 * A Level whose objectives are completed in child order. Each completion advances
 * currentNodeIndex; the objective flagged isLastObjective sets it to -1 and raises level
 * completion. getCurrentObjective returns the objective at that index, or null once the level is
 * finished.
 */
using UnityEngine;

public class LinkedLevels : Level
{

    private GameObject currentNode;
    private int currentNodeIndex;


    // Use this for initialization
    void Start()
    {
        Debug.Log("LinkedLevels --> Start ()");
        // This Start replaces Level's, so calling the base is what fills the objectives array.
        base.Start();

        
    }

    // Update is called once per frame
    void Update()
    {



    }

    protected override void objectiveCallBack(GameObject obj)
    {
        Debug.Log("LinkedLevels--> objectiveCallBack objective:"+obj.name);
        LevelObject lo = obj.GetComponent<LevelObject>();
        if (lo.isLastObjective)
        {
            Debug.Log("LinkedLevels --> Last objective");
            currentNodeIndex = -1; // to ensure that the objective doesnt throw any arrow.
            base.levelCompleted();
        }
        else
        {
            // After two ordinary completions the index is 2, so objectives[2] becomes current.
            currentNodeIndex++;
        }

        // The base handler still runs, to check destroyOnAchievement.
        base.objectiveCallBack(obj);
        
    }

    public GameObject getCurrentObjective()
    {
        Debug.Log("Current Index Value"+currentNodeIndex);
        // A negative index means finished, so null is returned and nothing is targeted.
        if (currentNodeIndex >= 0 && objectives[currentNodeIndex]!=null)
        {
            return objectives[currentNodeIndex];
        }
        else
            return null;
    }
	
}
