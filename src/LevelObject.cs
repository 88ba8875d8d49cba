/*
 * Marks an objective. Any collider entering its trigger raises the static Objective_triggered
 * event, and ObjectiveCompleted raises Objective_Complete; both events pass this object's
 * GameObject to Level, LinkedLevels and LevelManager.
 */
using UnityEngine;

public class LevelObject : MonoBehaviour {

    public bool isLastObjective = false;
    public bool destroyOnAchievement=true;
    public string ObjectiveText = "test objective text";

    public static event System.Action<GameObject> Objective_triggered;
    public static event System.Action<GameObject> Objective_Complete;

	// Use this for initialization

	void Start () {
        Debug.Log("LevelObject Start() called");

    }
	
    public void OnTriggerEnter(Collider collidedObject)
    {
        Debug.Log("LevelObject -->OnTriggerEnter() called Collided Object"+ collidedObject.name);
        
        // No filter is applied to what collided; every trigger entry fires the event.
        if(Objective_triggered !=null)
        {
            Objective_triggered(this.gameObject);
        }
        
    }

    public void ObjectiveCompleted()
    {
        Debug.Log("LevelObject --> ObjectiveCompleted()");

        // The null check avoids invoking an event that has no subscribers.
        if (Objective_Complete != null)
        {
            Objective_Complete(this.gameObject);
        }
    }
}
