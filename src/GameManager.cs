/*
 * Handles the in-game menu buttons. Pause freezes time with timeScale 0, shows the pause menu and
 * hides both gun scope objects. Resume, restart, next mission and exit set timeScale back to 1;
 * restart and next mission reload scene index 2 behind the loading image, and exit loads scene 0.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameManager : MonoBehaviour {

	public GameObject pauseMenu;
	public GameObject loadingImage;
	public GameObject missionPassedMenu;
	public GameObject GunScoop1;
	public GameObject GunScoop2;
	public Text LevelName;

	public void Awake()
	{
		// Shows the level text kept in Shared, which Click_On_Next_mision raises before reloading.
		LevelName.text = Shared.levelName;
	}

	//stop the game
	public void click_on_pause()
	{
		//stop the game
		Time.timeScale = 0;
		AdsManager.ShowUnityHeyzapAdmobStartappInterstitial();
		pauseMenu.SetActive(true);
		GunScoop1.SetActive (false);
		GunScoop2.SetActive (false);
	}

	//resume the game
	public void click_on_Resume()
	{
		pauseMenu.SetActive(false);
		Time.timeScale = 1;
		GunScoop1.SetActive(true);
		GunScoop2.SetActive(true);

	}

	//restart the game
	public void click_on_Restart()
	{
		pauseMenu.SetActive (false);
		Time.timeScale = 1;
		loadingImage.SetActive (true);
		// Restart leaves Shared.levelName unchanged, so the same level number is shown again.
		Application.LoadLevel(2);
	}

	public void Click_On_Next_mision()
	{
		// Shared.levelName holds the level as digits, so "3" becomes "4"; int.Parse throws on text
		// that is not a number.
		int level = int.Parse(Shared.levelName) + 1;
		Shared.levelName = "" + level;
		Time.timeScale = 1;
		missionPassedMenu.SetActive (false);
		loadingImage.SetActive (true);
		Application.LoadLevel(2);
	}
	//go back to start page
	public void click_on_Exit()
	{
		pauseMenu.SetActive (false);
		loadingImage.SetActive (true);
		// timeScale is static and carries across scene loads, so it is reset here or the next
		// scene would start frozen.
		Time.timeScale = 1;
		Application.LoadLevel (0);
		AdsManager.ShowAdmobStartApp();

	}

}
