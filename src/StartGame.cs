using UnityEngine;

public class StartGame : MonoBehaviour {

	/// <summary>
	/// Public, so a reference set in the Inspector is saved with the scene.
	/// </summary>
	public GameObject  Helicopter;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}
}
