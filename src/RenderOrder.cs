using UnityEngine;

public class RenderOrder : MonoBehaviour {

	public int order=0;
	// Use this for initialization
	void Start () {
		GetComponent<Renderer> ().sortingOrder = order;
	
	}
	

}
