/*
 * Moves a passenger model forward along its own z axis. Walk turns it to face the target each
 * frame and steps 0.1 units while a forward ray finds a CarCollider more than 1 unit away. Within
 * that distance it raises OnWalkCompleteEvent and stops. Drop instead moves it forward 0.04 units
 * every frame with no end.
 */
using UnityEngine;
using System;

public class Passenger : MonoBehaviour {
	bool isWalking;
	bool isDropped;
	GameObject target;

	public event Action<GameObject> OnWalkCompleteEvent;

	// Use this for initialization
	void Start () {
	
	}

	public void  Walk (GameObject target_) {
		isWalking = true;
		GetComponent<Animation>().Play("Walk");
        target = target_;
	}

	public void Drop() {
		GetComponent<Animation>().Play("Walk");
		isDropped=true;
	}
	
	// Update is called once per frame
	void Update () {
		if (isDropped) {
			if(!GetComponent<Animation>().isPlaying){
			GetComponent<Animation> ().Play ("Walk");
			}
			// The steps are per frame, not per second: at 60 fps this is 2.4 units per second, and
			// 0.1 below is 6.
			transform.Translate(0f,0f,0.04f);
		}
		if (isWalking) {
		    // The ray starts 2.5 units above the pivot and reaches 20 units. With no CarCollider
		    // hit inside that range, the passenger turns but does not move.
		    Vector3 rayOrigin = new Vector3(transform.position.x, transform.position.y + 2.5f, transform.position.z);
            if (target != null) {transform.LookAt(target.transform); }
			
			RaycastHit[] hits = Physics.RaycastAll (rayOrigin,transform.TransformDirection(Vector3.forward), 20);
			Debug.DrawRay(rayOrigin,transform.TransformDirection(Vector3.forward)*20);
			for (int i = 0; i <hits.Length; i++) {
				if(hits[i].collider.tag=="CarCollider")
				{
					if(hits[i].distance > 1.0f)
					{
						if(!GetComponent<Animation>().isPlaying){
							GetComponent<Animation> ().Play ("Walk");
						}
						transform.Translate(0f,0f,0.1f);
					}
					else
					{
						// The event is raised only if it has subscribers, and isWalking is cleared
						// so it fires once per Walk call.
						if(OnWalkCompleteEvent!=null){
						OnWalkCompleteEvent(this.gameObject);}
						isWalking=false;
					}
				}
			}
		}

	}
}
