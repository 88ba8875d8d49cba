/*
 * Runs the results screen once when its scene starts. Start reads the outcome saved under the
 * "GameOver" string preference ("TimeUp", "Crash" or "LevelComplete"), shows the matching panel
 * and sound, unlocks the next level, adds this run's earnings to the total and fills the text
 * meshes. Banner and interstitial ads show unless the remove-ads preference is 1. Each frame,
 * Update raycasts from the camera and sends released clicks to buttonFunctions, which reloads
 * scenes or handles the rate dialog. Start subscribes to the purchase event and OnDestroy
 * unsubscribes, so purchases made here store the remove-ads flags and hide the banner.
 */
using System;
using UnityEngine;

public class GameOverScript : MonoBehaviour
{
	/// <summary>
	/// Flips between 1 and 2 each time Start shows ads. Being static, it keeps its value across
	/// scene loads.
	/// </summary>
	public static int count = 1;

	/// <summary>
	/// Counts level completions across scene loads. It goes 1→2 with no dialog, then 2→3, which
	/// offers the dialog and resets it to 1, so the dialog is considered on every second
	/// completion.
	/// </summary>
	public static int rate = 1;

	public GameObject removeAds;

	public GameObject crash;

	public GameObject timeUp;

	public GameObject levelComplete;

	public Camera main;

	public GameObject buttons;

	public GameObject restartButton;

	public GameObject mainMenuButton;

	public GameObject nextButton;

	public GameObject loading;

	public GameObject earningTxt;

	public GameObject totalEarningTxt;

	public GameObject timeTxt;

	public GameObject levelTxt;

	public GameObject dialog;

	public GameObject dialogYesButton;

	public GameObject dialogNoButton;

	public GameObject camera;

	public AudioClip levelCompleteClip;

	public AudioClip gameOverClip;

	public AudioClip click;

	private AudioSource mAudioSource1;

	private AudioSource mAudioSource2;

	public AudioSource effectAudioSource;

	public int totalEarning;

	private RaycastHit hit;

	private Ray myRay;

	public GameObject LevelCompleteObject;

	private void OnApplicationQuit()
	{
		Debug.Log("   *****   Unity3D :     OnApplicationQuit()    called");
	}

	private void Start()
	{
		// GetInt returns 0 for a missing key, so ads show until a purchase stores 1.
		if (PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1)
		{
			MoPubAds.showBanner();
			MoPubAds.showAd(MoPubAds._interstitialOnGpEndId);
			if (count == 1)
			{
				count = 2;
			}
			else if (count == 2)
			{
				count = 1;
			}
		}
		else
		{
			this.removeAds.SetActive(false);
		}
		GameConstants.gamePlayCount++;
		// GameObject.Find only returns active objects, so "LevelComplete" must be active when
		// Start runs for the later SetActive calls to reach it.
		this.LevelCompleteObject = GameObject.Find("LevelComplete");
		Debug.Log("Game Over Status " + PlayerPrefs.GetString("GameOver"));
		if (PlayerPrefs.GetString("GameOver") == "TimeUp")
		{
			this.mAudioSource1 = base.gameObject.AddComponent<AudioSource>();
			this.mAudioSource1.clip = this.gameOverClip;
			this.mAudioSource1.Play();
			this.timeUp.SetActive(true);
			this.nextButton.SetActive(false);
			// Next is hidden on these outcomes, so Restart takes its screen position.
			this.restartButton.transform.position = this.nextButton.transform.position;
			this.LevelCompleteObject.SetActive(false);
		}
		if (PlayerPrefs.GetString("GameOver") == "Crash")
		{
			if (PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag) != 1)
			{
				Debug.Log("Chartboost Call sent");
			}
			this.mAudioSource1 = base.gameObject.AddComponent<AudioSource>();
			this.mAudioSource1.clip = this.gameOverClip;
			this.mAudioSource1.Play();
			this.nextButton.SetActive(false);
			this.restartButton.transform.position = this.nextButton.transform.position;
			this.LevelCompleteObject.SetActive(false);
			this.crash.SetActive(true);
		}
		if (PlayerPrefs.GetString("GameOver") == "LevelComplete")
		{
			// Unlocks only when the finished level is the highest unlocked one. With UnlockedLevel
			// 4, finishing level 4 makes it 5, while replaying level 2 leaves it at 4.
			if (PlayerPrefs.GetInt("UnlockedLevel") == PlayerPrefs.GetInt("Level"))
			{
				PlayerPrefs.SetInt("UnlockedLevel", PlayerPrefs.GetInt("UnlockedLevel") + 1);
			}
			this.mAudioSource2 = base.gameObject.AddComponent<AudioSource>();
			this.mAudioSource2.clip = this.levelCompleteClip;
			this.mAudioSource2.Play();
			GameOverScript.rate++;
			if (GameOverScript.rate == 3)
			{
				if (PlayerPrefs.GetInt("RateUs") == 0)
				{
					this.dialog.SetActive(true);
				}
				GameOverScript.rate = 1;
			}
			if (PlayerPrefs.GetInt("Level") < GameConstants.totalLevels)
			{
				this.levelComplete.SetActive(true);
			}
			// On the last level the panel shows without Next, because no further level exists.
			if (PlayerPrefs.GetInt("Level") == GameConstants.totalLevels)
			{
				this.levelComplete.SetActive(true);
				this.nextButton.SetActive(false);
			}
			this.LevelCompleteObject.SetActive(true);
		}
		// Runs for every outcome. With a stored total of 500 and an earning of 120, 620 is stored
		// and shown.
		this.totalEarning = PlayerPrefs.GetInt("TotalEarning") + PlayerPrefs.GetInt("Earning");
		PlayerPrefs.SetInt("TotalEarning", this.totalEarning);
		this.levelTxt.transform.GetComponent<TextMesh>().text = string.Empty + PlayerPrefs.GetInt("Level");
		this.timeTxt.transform.GetComponent<TextMesh>().text = " " + PlayerPrefs.GetInt("Time") + " Sec";
		this.earningTxt.transform.GetComponent<TextMesh>().text = " " + PlayerPrefs.GetInt("Earning") + " $";
		this.totalEarningTxt.transform.GetComponent<TextMesh>().text = " " + PlayerPrefs.GetInt("TotalEarning") + " $";
		PlayerPrefs.Save();
		// OnDestroy removes this handler. A new delegate with the same target and method matches
		// the one added here.
		IAPPlugin.onPurchaseSuccessfullEvent += new Action<string>(this.StoreSuccessfullEventListener);
	}

	private void OnDestroy()
	{
		IAPPlugin.onPurchaseSuccessfullEvent -= new Action<string>(this.StoreSuccessfullEventListener);
	}

	public void IAP(string skuID)
	{
		IAPPlugin.BuyProduct(skuID);
	}

	/// <summary>
	/// Changes state only for that one SKU, then applies the same remove-ads changes as the
	/// listener below.
	/// </summary>
	public void PurchaseSuccessfullEvent(string skuId)
	{
		if (skuId == "ccar_remove_ads")
		{
			Debug.Log("StoreSuccessfullEventListener" + PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag));
			PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
			PlayerPrefs.Save();
			PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
			PlayerPrefs.SetInt("RemoveAds", 1);
			PlayerPrefs.Save();
			MoPubAds.destroyBanner();
			this.removeAds.SetActive(false);
		}
	}

	/// <summary>
	/// The sku argument is not checked, so any successful purchase disables ads.
	/// </summary>
	public void StoreSuccessfullEventListener(string sku)
	{
		Debug.Log("StoreSuccessfullEventListener" + PlayerPrefs.GetInt(GameConstants.remove_Ads_Preference_Tag));
		PlayerPrefs.SetInt(GameConstants.remove_Ads_Preference_Tag, 1);
		PlayerPrefs.Save();
		this.removeAds.SetActive(false);
		PlayerPrefs.SetInt(MoPubAds._RemoveAdPrefs, 1);
		PlayerPrefs.SetInt("RemoveAds", 1);
		PlayerPrefs.Save();
		MoPubAds.destroyBanner();
	}

	private void Update()
	{
		this.myRay = this.main.ScreenPointToRay(Input.mousePosition);
		// A click counts only on the frame the button is released while the pointer ray hits a
		// collider.
		if (Physics.Raycast(this.myRay, out this.hit) && Input.GetMouseButtonUp(0))
		{
			this.buttonFunctions(this.hit);
		}
	}

	private void buttonFunctions(RaycastHit mhit)
	{
		// The click sound plays for any collider hit, including ones that are not buttons.
		this.effectAudioSource.PlayOneShot(this.click);
		if (mhit.collider.gameObject == this.restartButton.gameObject)
		{
			this.loading.SetActive(true);
			Application.LoadLevel("GamePlay");
		}
		if (mhit.collider.gameObject == this.mainMenuButton.gameObject)
		{
			Application.LoadLevel("Truck Selection");
		}
		// Next advances only below the last level. The incremented Level is stored before GamePlay
		// loads.
		if (mhit.collider.gameObject == this.nextButton.gameObject && PlayerPrefs.GetInt("Level") < GameConstants.totalLevels)
		{
			this.loading.SetActive(true);
			PlayerPrefs.SetInt("Level", PlayerPrefs.GetInt("Level") + 1);
			Application.LoadLevel("GamePlay");
		}
		if (mhit.collider.gameObject == this.dialogYesButton.gameObject)
		{
			this.dialog.SetActive(false);
			AGameUtils.rateUsLink();
			// A stored 1 stops the rate check in Start from showing the dialog again.
			PlayerPrefs.SetInt("RateUs", 1);
			PlayerPrefs.Save();
		}
		if (mhit.collider.gameObject == this.dialogNoButton.gameObject)
		{
			// Slides the dialog down to y -5 over one second. RateUs is left unchanged, so the
			// dialog can return later.
			iTween.MoveTo(this.dialog, iTween.Hash("y", -5f, "easeType", iTween.EaseType.easeInBack, "loopType", iTween.LoopType.none, "time", 1f));
		}
	}
}
