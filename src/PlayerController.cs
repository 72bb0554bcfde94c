using UnityEngine;
using System.Collections;
using UnityEngine.UI;

/// <summary>
/// Death is checked before damage is subtracted. With 100 health and hits of 10, the tenth hit
/// brings health to 0; the eleventh shows the mission failed menu and stops time.
/// </summary>
public class PlayerController : MonoBehaviour {

	
   			//used to show the damage image on each hit
	private bool damaged;
				//alow us to access the sound
	AudioSource aud;
				//creating a hit sound array
	public AudioClip[] hitsound;
				//creating a gun game objects
	public GameObject gun1;
	public GameObject gun2;
				//creating a mission failed menu
	public GameObject missionFailedMenu;
				//flash speed when user gets hurt
	public float flashSpeed = 1f;
				//after getting hurt the user flash colour
	public Color flashColour = new Color(0, 0, 0, 0);
				//max health of player
	public float maxHealth;
				//current health of player
	public float currentHealth ;


				//the scrollbar slider
	public Scrollbar HealthBar;
				//the health text
	public Text healthText;
				//the damage image
	public Image damageImage;
				//script works when gamestart
	void Start()
	{
			//get the Audio Source
		aud = GetComponent<AudioSource> ();
			//player max health
		maxHealth = Shared.playerHealth;
			//player current health works with global variables
		currentHealth = Shared.playerHealth;
	}
	
	IEnumerator wait(){
		yield return new WaitForSeconds(5);
	}
			//the player takes the damage
	public void TakeDamage (int amount)
	{
					//if this is the health of player the player is dead
		if (currentHealth <= 0) 
		{
							//gun slider off
			gun1.SetActive(false);
							//another gun slider off
			gun2.SetActive(false);
							//set the mission failed page on
			missionFailedMenu.SetActive(true);
							//picking a sound from array
			int RandomChance = UnityEngine.Random.Range (0,0);
							//play sound when the player is dead
			aud.PlayOneShot(hitsound[RandomChance] , 0.5f);
							//stop the time
			Time.timeScale = 0;
							//shows ads when the player died
			AdsManager.ShowUnityHeyzapAdmobStartappInterstitial();
		}
						//if the player get damaged the player health will be reduced
		else
		{
			// The flag shows the damage image on the next Update. HealthBar.size is the fraction
			// left, so 70 of 100 gives 0.7.
			damaged = true;
					//decrease the current health by amount
			currentHealth -= amount;
					//converst the number to string
			healthText.text = currentHealth.ToString();
					//change the size of the scroll bar
			HealthBar.size = currentHealth/Shared.playerHealth;
		}
	}

	void Update ()
	{
				//if The player get damaged we show the damage image
		if (damaged == true) 
		{
							//the damage image is shown
			damageImage.gameObject.SetActive(true);
		} 
		else 
		{
							//the damage image is hidden
			damageImage.gameObject.SetActive(false);
		}
		// Cleared every frame, so the damage image stays up only for the frame after a hit.
		damaged = false;
	}
}
