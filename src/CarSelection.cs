/*
 * Wires the truck-selection screen. Start finds SceneSwitcher and ButtonSoundObject by name and
 * subscribes to the click events of the five buttons' DialogButton components. A truck click plays
 * the button sound, saves 1 to 4 under the PlayerPrefs key "Truck" and asks SceneSwitcher for
 * level selection. Back plays the sound and asks for mode selection.
 */
using UnityEngine;

public class CarSelection : MonoBehaviour {
	public GameObject Truck1Button;
	public GameObject Truck2Button;
	public GameObject Truck3Button;
	public GameObject Truck4Button;
	public GameObject BackButton;
	public SceneSwitcher sceneSwitcher;
	private GameObject ButtonSoundObject;
	

	void Start () {
		Debug.Log("CarSelection OnStart()");
		sceneSwitcher = GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>();
		Truck1Button.GetComponent<DialogButton>().TouchDown_Click_Event += TruckButton_OnClick;
		Truck2Button.GetComponent<DialogButton>().TouchDown_Click_Event += TruckButton_OnClick;
		Truck3Button.GetComponent<DialogButton>().TouchDown_Click_Event += TruckButton_OnClick;
		Truck4Button.GetComponent<DialogButton>().TouchDown_Click_Event += TruckButton_OnClick;
		BackButton.GetComponent<DialogButton>().TouchDown_Click_Event += BackButton_OnClick;
		ButtonSoundObject = GameObject.Find("ButtonSoundObject");
	}

	public void TruckButton_OnClick(GameObject sender){
		// Any sender other than buttons 2 to 4 counts as truck 1.
		int truck = 1;
		if (sender == Truck2Button) truck = 2;
		if (sender == Truck3Button) truck = 3;
		if (sender == Truck4Button) truck = 4;
		Debug.Log("Truck " + truck);
		ButtonSoundObject.GetComponent<AudioSource> ().Play ();
		PlayerPrefs.SetInt("Truck", truck);
		sceneSwitcher.LoadLevelSelectionScene (transform.gameObject);
	}
	public void BackButton_OnClick(GameObject sender){
		ButtonSoundObject.GetComponent<AudioSource> ().Play ();
		sceneSwitcher.LoadModeSelectionScene (transform.gameObject);
	}
}
