/*
 * Base level logic. Start collects the level's direct children as its ordered objectives. While
 * enabled, the level listens to the static Objective_Complete event, and levelCompleted raises the
 * static levelCompletedEvent that subclasses use to end the level.
 */
using UnityEngine;

public class Level : MonoBehaviour
{

    
    public GameObject[] objectives;
    public static event System.Action<GameObject> levelCompletedEvent;
    // Use this for initialization
    
    protected void  Start()
	{
        Debug.Log("Level--> Start ()");
        initialize();
			
        
    }

    void OnEnable()
    {
        // The event is static, so every enabled Level hears completions from any LevelObject in
        // the scene, not only its own children.
        LevelObject.Objective_Complete += this.objectiveCallBack;
        
    }

    void initialize()
    {
        Debug.Log("Levels Are being initilized");

        // Child order becomes objective order; LinkedLevels walks this array by index.
        objectives = new GameObject[transform.childCount];
        for (int i = 0; i < transform.childCount; i++)
        {
            
            objectives[i] = transform.GetChild(i).gameObject;
            
        }

        

    }
    
    void Update()
	{

    }

    protected virtual void objectiveCallBack(GameObject obj)
    {
        Debug.Log("Level--> objectiveCallBack ");
        LevelObject lo = obj.GetComponent<LevelObject>();
        // destroyOnAchievement is only checked and logged here.
        if (lo.destroyOnAchievement)
        {
            Debug.Log("now Destroy the objective");
        }

    }

    protected virtual void levelCompleted() {
        if (levelCompletedEvent != null)
        {
            levelCompletedEvent(this.gameObject);
        }
    }

    void OnDisable()
    {
        // Unsubscribing mirrors OnEnable so a disabled level stops receiving static events.
        LevelObject.Objective_Complete -= this.objectiveCallBack;
        
    }

    
}
