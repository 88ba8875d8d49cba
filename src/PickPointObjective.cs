using UnityEngine;

public class PickPointObjective : LevelObject {
	public GameObject next;
	public string ObjectTag="Default";
	// Use this for initialization
	void Start () {
		
		Debug.Log("PickPointObjective--> Start ()");
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnTriggerEnter(Collider collidedObject){
		if(next!=null && collidedObject.tag==ObjectTag){
			next.SetActive(true);
		}
		if(collidedObject.tag==ObjectTag){
			gameObject.GetComponent<BoxCollider>().enabled=false;
			GameObject arrows = gameObject.transform.GetChild(0).gameObject;
			for (int i=0; i<arrows.transform.childCount; i++)
			{
				
				Debug.Log("child name:"+arrows.name);
				//to change  the status of chilrden  here we are setting the children to false
				arrows.transform.GetChild(i).gameObject.SetActive(false);
			}
			ObjectiveCompleted();
			Destroy(this.gameObject);
		}
	}
}
