/*
 * Picks the vehicle to drive from this object's children using the Truck preference. Start
 * collects every child into veichle and deactivates it, then activates the child matching Truck
 * and stores it as CurrentVeichle. Truck values 1 to 4 map to indices 0 to 3. getCurrentVeichle
 * returns that selection.
 */
using UnityEngine;

public class Veichle_Manager : MonoBehaviour {

	private GameObject CurrentVeichle;
	public GameObject[] veichle;

	public GameObject getCurrentVeichle()
	{
		return CurrentVeichle;
	}


	// Use this for initialization
	void Start () {
		veichle = new GameObject[transform.childCount];
		for (int i = 0; i < transform.childCount; i++) {
			
			veichle [i] = transform.GetChild (i).gameObject;
			veichle [i].SetActive (false);
		}
		// A Truck value other than 1 to 4 leaves every child inactive and CurrentVeichle null.
		if (PlayerPrefs.GetInt ("Truck") == 1) {
			veichle [0].SetActive (true);
			CurrentVeichle =veichle[0];

		}else 

		if (PlayerPrefs.GetInt ("Truck") == 2) {
			veichle [1].SetActive (true);
			CurrentVeichle = veichle[1];
		
		}else 
		if (PlayerPrefs.GetInt ("Truck") == 3) {

			
			veichle [2].SetActive (true);
			CurrentVeichle =veichle[2];

		}else 
			if (PlayerPrefs.GetInt ("Truck") == 4) {


			veichle [3].SetActive (true);
			CurrentVeichle =veichle[3];

		}

	}

	// Update is called once per frame
	void Update () {
		// While no vehicle is chosen, the preference is read again each frame, so a later change
		// to Truck still selects one.
		if (CurrentVeichle == null) {
			if (PlayerPrefs.GetInt ("Truck") == 1) {
				veichle [0].SetActive (true);
				CurrentVeichle = veichle [0];

			} else

			if (PlayerPrefs.GetInt ("Truck") == 2) {
					veichle [1].SetActive (true);
					CurrentVeichle = veichle [1];

			} else
			if (PlayerPrefs.GetInt ("Truck") == 3) {
				veichle [2].SetActive (true);
				CurrentVeichle = veichle [2];

			} else
			if (PlayerPrefs.GetInt ("Truck") == 4) {
				veichle [3].SetActive (true);
				CurrentVeichle = veichle [3];

			}
		}
	}
}
