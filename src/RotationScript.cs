using UnityEngine;

public class RotationScript : MonoBehaviour {



	public bool enabledRotation=true;
	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
		if(enabledRotation){
			transform.Rotate(0, 0.5f, 0);
		}
	}
}
