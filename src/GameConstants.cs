using UnityEngine;

public static class GameConstants
{



	public static bool isGameOver = false;
	public static bool isGamePaused = false;
	public static bool isMissionFailed = false;
	public static bool isCrashed = false;

	public static bool isShowingObjective = false;
	// This variable is used to store total amount of coins user has collected in the game
	public static int totalCoins = 0;

	public static int mm = 0;

	


	public static int totalCash = 0;
	public static int levelNo = 0;

	// This tag is used to set the remove ads preference for storing user data;
	public static string remove_Ads_Preference_Tag = "showAds";


	public static string string_Tag_For_InApp_Remove_Ads_Preference = "ccar_remove_ads";

	// This variable is used to check whether the game is new and user has played first time
	public static bool isFirstRun = true;

	public static bool purchasingWeapon = false;


	//This variable is used to enable or disable ads in the game.
	public static bool isAdsEnabled = true;

	public static int gamePlayCount = 1;


	// This variable is used to detect that in which game mode user has played.
	public static GameMode CurrentGameMode = GameMode.CareerMode;

	public static bool isRestoreButtonDisabled()
	{
		if(PlayerPrefs.GetInt ("removeads") == 1 && PlayerPrefs.GetInt ("unlocked") == 1)
		{
			return true;
		}
		else
		{
			return false;
		}
	}

	public static void DisableAds()
	{
		PlayerPrefs.SetInt ("removeads", 1);
		PlayerPrefs.Save ();
		isAdsEnabled = false;
	}

	public static void Reset()
	{
		isGameOver = false;
		isCrashed = false;
		isGamePaused = false;
		isMissionFailed = false;
		totalCoins = 0;
	}

	public static int ss = 20;
	public static int totalLevels = 15;



}
