/*
 * Handles the mode-selection screen. Start finds the SceneSwitcher and the shared click-sound
 * object by name and subscribes the three buttons' touch-down events. Each handler plays the click
 * sound, then career mode goes to car selection, free mode records its mode and loads the "Game"
 * scene directly, and back returns to the main menu.
 */
using UnityEngine;

public class ModeSelection : MonoBehaviour {
	public GameObject CareerModeButton;
	public GameObject FreeModeButton;
	public GameObject BackButton;
	public SceneSwitcher sceneSwitcher;
	private AudioSource audio_button;
	private AudioSource sound_buttonClick;
	private GameObject ButtonSoundObject;
	

	void Start () {
		Debug.Log("ModeSelection OnStart()");
		// This replaces any SceneSwitcher assigned in the Inspector with the one found in the
		// scene.
		sceneSwitcher = GameObject.Find("SceneSwitcher").GetComponent<SceneSwitcher>();
		CareerModeButton.GetComponent<DialogButton>().TouchDown_Click_Event+=CareerModeButton_OnClick;
		FreeModeButton.GetComponent<DialogButton>().TouchDown_Click_Event += FreeModeButton_OnClick;
		BackButton.GetComponent<DialogButton>().TouchDown_Click_Event+=BackButton_OnClick;
		ButtonSoundObject = GameObject.Find("ButtonSoundObject");
	}

	public void CareerModeButton_OnClick(GameObject sender){
		Debug.Log("CareerModeButton");
	    ButtonSoundObject.GetComponent<AudioSource> ().Play ();
		// The mode is stored in the static GameConstants before the scene changes, so the next
		// scene can read it.
		GameConstants.CurrentGameMode = GameMode.CareerMode;
	    sceneSwitcher.LoadCarSelectionScene (transform.gameObject);
		
	}
	public void FreeModeButton_OnClick(GameObject sender){
		Debug.Log("FreeModeButton"); 
		ButtonSoundObject.GetComponent<AudioSource> ().Play ();
		
		GameConstants.CurrentGameMode = GameMode.FreeMode;
		// PlayerPrefs.GetInt returns 0 for a missing key, so this sets Truck and Level to 1 on a
		// first free-mode run and keeps any values already saved.
		if (PlayerPrefs.GetInt("Truck") == 0) PlayerPrefs.SetInt("Truck", 1);
		if (PlayerPrefs.GetInt("Level") == 0) PlayerPrefs.SetInt("Level", 1);
		Application.LoadLevel("Game");
		
	}
	public void BackButton_OnClick(GameObject sender){
		ButtonSoundObject.GetComponent<AudioSource> ().Play ();
		sceneSwitcher.LoadMainMenuScene (transform.gameObject);
	}
}
