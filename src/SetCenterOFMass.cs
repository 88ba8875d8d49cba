using UnityEngine;

public class SetCenterOFMass : MonoBehaviour {

	public Vector3 com;


	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		transform.GetComponent<Rigidbody> ().centerOfMass = com;
	}
}
