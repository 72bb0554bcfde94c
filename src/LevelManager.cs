/*
 * Sets up a level from the number in the level Text. It places and turns the player, turns on that
 * level's object group and stores its enemy count in Shared.Enemies. Update watches that count,
 * and when it first reaches zero it schedules levelComplete two seconds later. levelComplete
 * pauses time, shows the mission passed menu and writes a PlayerPrefs flag that unlocks the next
 * level. Text outside "1" to "14" matches no branch, so nothing is placed or turned on and
 * Shared.Enemies keeps whatever value it already had.
 */
using UnityEngine;
using UnityEngine.UI;

public class LevelManager : MonoBehaviour {

	public Text level;
	public GameObject level1;
	public GameObject level2;
	public GameObject level3;
	public GameObject level4;
	public GameObject level5;
	public GameObject level6;
	public GameObject level7;
	public GameObject level8;
	public GameObject level9;
	public GameObject level10;
	public GameObject level11;
	public GameObject level12;
	public GameObject level13;
	public GameObject level14;
	public GameObject player;
	/// <summary>
	/// Set once the count first hits zero, so Update schedules levelComplete a single time instead
	/// of every frame while the count stays at zero.
	/// </summary>
	bool gameComplete;
	public GameObject mission_passed_menu;
	
	// Use this for initialization
	//when we launch the game
	void Start () {
		
		gameComplete = false;
		
		// The branches are separate ifs, but each tests different text, so at most one runs.
		// localPosition is relative to the player's parent, and Rotate adds to the current yaw
		// rather than replacing it.
		if(level.text == "1")
			
		{
			//Position.
			player.transform.localPosition = new Vector3 (79.3f, 2.88f, 425.4f);
			
			//Rotations.
			player.transform.Rotate(0,50f,0);
			
			level1.SetActive(true);
			// Each branch sets the number of enemies that must be cleared for this level; Update
			// compares it with zero.
			Shared.Enemies = 4;
		}
		if (level.text == "2")
		{
			//Position.
			player.transform.localPosition = new Vector3 (134.07f,1.48f,454.9f);
			
			//Rotations.
			player.transform.Rotate(0,100f,0);
			level2.SetActive(true);
			Shared.Enemies = 5;
		}
		if (level.text == "3")
		{
			//Position.
			player.transform.localPosition = new Vector3 (185.6f,1.48f,418.2f);
			
			//Rotations.
			player.transform.Rotate(0,60f,0);
			level3.SetActive(true);
			Shared.Enemies = 5;
		}
		if (level.text == "4")
		{
			//Position.
			player.transform.localPosition = new Vector3 (203.6f,1.48f,287.2f);
			
			//Rotations.
			player.transform.Rotate(0,90f,0);
			
			level4.SetActive(true);
			Shared.Enemies = 6;
		}
		
		if (level.text == "5")
		{
			//Position.
			player.transform.localPosition = new Vector3 (216.6f,5.99f,233.2f);
			
			//Rotations.
			player.transform.Rotate(0,90f,0);
			level5.SetActive(true);
			Shared.Enemies = 5;
		}
		
		if (level.text == "6")
		{
			//Position.
			player.transform.localPosition = new Vector3 (215.6f,5.54f,202.2f);
			
			//Rotations.
			player.transform.Rotate(0,90f,0);
			level6.SetActive(true);
			Shared.Enemies = 6;
		}
		
		if (level.text == "7")
		{
			//Position.
			player.transform.localPosition = new Vector3 (219.6f,10.93f,161.2f);
			
			//Rotations.
			player.transform.Rotate(0,90f,0);
			level7.SetActive(true);
			Shared.Enemies = 7;
		}
		
		if (level.text == "8")
		{
			//Position.
			player.transform.localPosition = new Vector3 (213.6f,13.93f,42.2f);
			
			//Rotations.
			player.transform.Rotate(0,0,0);
			level8.SetActive(true);
			Shared.Enemies = 6;
		}
		
		if (level.text == "9")
		{
			//Position.
			player.transform.localPosition = new Vector3 (284.6f,13.5f,45.2f);
			
			//Rotations.
			player.transform.Rotate(0,90f,0);
			level9.SetActive(true);
			Shared.Enemies = 4;
		}
		
		if (level.text == "10")
		{
			//Position.
			player.transform.localPosition = new Vector3 (349.6f,13.4f,125.2f);
			
			//Rotations.
			player.transform.Rotate(0,90f,0);
			level10.SetActive(true);
			Shared.Enemies = 10;
		}
		
		if (level.text == "11")
		{
			//Position.
			player.transform.localPosition = new Vector3 (272.6f,13.4f,57.2f);
			
			//Rotations.
			player.transform.Rotate(0,90f,0);
			level11.SetActive(true);
			Shared.Enemies = 10;
		}
		
		if (level.text == "12")
		{
			//Position.
			player.transform.localPosition = new Vector3 (200.6f,13.3f,38.2f);
			
			//Rotations.
			player.transform.Rotate(0,90f,0);
			level12.SetActive(true);
			Shared.Enemies = 11;
		}
		
		if (level.text == "13")
		{
			//Position.
			player.transform.localPosition = new Vector3 (226.6f,5.39f,160.2f);
			
			//Rotations.
			player.transform.Rotate(0,90f,0);
			level13.SetActive(true);
			Shared.Enemies = 10;
		}
		
		if (level.text == "14")
		{
			//Position.
			player.transform.localPosition = new Vector3 (236.6f,1.48f,359.2f);
			
			//Rotations.
			player.transform.Rotate(0,90f,0);
			level14.SetActive(true);
			Shared.Enemies = 13;
		}
		
	}
	
	// Update is called once per frame
	void Update () {
		
		// This fires only on an exact zero, so a count that drops below zero never completes the
		// level.
		if (Shared.Enemies == 0 && !gameComplete)
			
		{
			//turn on level complete
			Invoke ("levelComplete",2);
			gameComplete = true;
			
		}
	}
	
	//MISSION PASSED
	void levelComplete()
	{
		AdsManager.ShowUnityHeyzapAdmobStartappInterstitial();
		print (Time.time);
		//stop the game
		Time.timeScale = 0;
		//show the mission passed menu
		mission_passed_menu.SetActive (true);
		//unlock the next level
		int nextLevel = int.Parse( level.text);
		
		nextLevel++;
		
		// For level "5" this writes key "Level6" with value 1, built by joining "Level" and the
		// next number.
		PlayerPrefs.SetInt ("Level"+ nextLevel, 1);

	}
	
}
