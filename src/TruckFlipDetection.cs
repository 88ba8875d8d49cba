/*
 * Detects a vehicle lying upside down by casting a 5-unit ray along its local up axis. A hit on
 * Street or Grass starts a 2-second timer. Once startTimer.Toggle returns true and the ray still
 * hits such ground, the vehicle is set upright and lifted 10 units.
 */
using UnityEngine;

public class TruckFlipDetection : MonoBehaviour {

	Timer startTimer;



	Ray flipRay;
	RaycastHit hit;
	// Use this for initialization
	void Start () {
		startTimer = new Timer ();
		startTimer.SetTimeDuration (2f);
	}

	// Update is called once per frame
	void Update () {
		// When the vehicle is upside down, this local up direction points at the ground.
		Vector3 fwd = transform.TransformDirection(Vector3.up);


		if (startTimer.Toggle ()) {


			if (Physics.Raycast (transform.position, fwd, out hit,5f))
			{
				Debug.DrawLine (transform.position, hit.point, Color.red);
				Debug.Log ("Flip RayCast hit " + hit.collider.gameObject.name);

				if (hit.collider.gameObject.tag == "Street" || hit.collider.gameObject.tag == "Grass") {
					startTimer.Stop ();
					// The identity rotation sets the vehicle upright. The 10-unit lift takes it
					// above where it lay.
					transform.rotation = new Quaternion(0f,0f,0f,1);
					transform.position = new Vector3(transform.position.x,transform.position.y + 10f ,transform.position.z);
				}
			}
		}



		if (Physics.Raycast (transform.position, fwd, out hit,5f))
		{
			Debug.DrawLine (transform.position, hit.point, Color.red);
			Debug.Log ("Flip RayCast hit " + hit.collider.gameObject.name);

			if (hit.collider.gameObject.tag == "Street" || hit.collider.gameObject.tag == "Grass") {
				startTimer.StartTimer ();


			}
		}
	}
}
