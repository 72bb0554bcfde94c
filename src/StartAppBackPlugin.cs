using UnityEngine;

/* Shows an exit ad when the user clicks the Android back button.
 */
public class StartAppBackPlugin : MonoBehaviour {

	// Use this for initialization
	void Start () {

		// To see Exit Ad on the Back button, need load ad first at early point
		StartApp.StartAppWrapper.loadAd();
	}
	
	// Update is called once per frame
	void Update () {

		// Only do this if your application is NOT a multi-scene application
		if (Input.GetKeyUp(KeyCode.Escape) &&
		    !StartApp.StartAppWrapper.onBackPressed (gameObject.name)) {

			// Let the OS continue processing the keypress.
			exit();
		}
	}
	
	/// <summary>
	/// Runs only when Escape is released and onBackPressed returns false, so the exit ad takes
	/// priority over quitting.
	/// </summary>
	private void exit()
	{
		Application.Quit();
	}
}
