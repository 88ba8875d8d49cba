/*
 * Switches between menu screens that are GameObjects in one scene by deactivating the screen
 * passed in and activating the target. Start hides the main menu, level selection and car
 * selection screens and shows mode selection, so mode selection comes up first. The Get methods
 * return the stored screen objects.
 */
using UnityEngine;
using UnityEngine.SceneManagement;

public class SceneSwitcher : MonoBehaviour {


	public GameObject MainMenuScene;
	public GameObject LevelSelectionScene;
	public GameObject ModeSelectionScene;
	public GameObject CarSelectionScene;
	public GameObject LoadingBackground;

	void Start () {
		
		MainMenuScene.SetActive (false);
		LevelSelectionScene.SetActive (false);

		CarSelectionScene.SetActive (false);
		ModeSelectionScene.SetActive (true);

	}


	/// <summary>
	/// Toggles the loading overlay apart from the screen switches.
	/// </summary>
	public void ShowLoading(bool s){
		LoadingBackground.SetActive (s);
	}

	public void LoadMainMenuScene(GameObject currentScene)
	{
		
		currentScene.SetActive (false);
		MainMenuScene.SetActive (true);
	}

	public void LoadLevelSelectionScene(GameObject currentScene)
	{
		currentScene.SetActive (false);
		LevelSelectionScene.SetActive (true);
	}

	public void LoadModeSelectionScene(GameObject currentScene){
		currentScene.SetActive (false);
		ModeSelectionScene.SetActive (true);

	}


	public void LoadCarSelectionScene(GameObject currentScene)
	{
		currentScene.SetActive (false);
		CarSelectionScene.SetActive (true);
	}


	/// <summary>
	/// Only hides the current screen and activates no other.
	/// </summary>
	public void LoadGamePlayScene(GameObject currentScene)
	{
		currentScene.SetActive (false);

	}

	public GameObject GetMainMenuScene()
	{
		return MainMenuScene;
	}


	public GameObject GetLevelSelectionScene()
	{
		return LevelSelectionScene;
	}


	public GameObject GetCarSelectionScene()
	{
		return CarSelectionScene;
	}





}
