using UnityEngine;

public class MapCamera : MonoBehaviour {
	public Transform target;
	// Use this for initialization
	void Start () {
		target = GameObject.FindGameObjectWithTag("Car").transform;
	
	}
	
	public void ZoomIn() {
	}
	
	public void ZoomOut() {
	}
	
	// Update is called once per frame
	void Update () {
		transform.position = new Vector3(target.position.x,transform.position.y,target.position.z);
		transform.localEulerAngles = new Vector3(90,target.eulerAngles.y,0);
	}
}
