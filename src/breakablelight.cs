using UnityEngine;

public class breakablelight : MonoBehaviour {
	//THE BROKEN OBJECT THAT REPLACES THE LIGHT
	public Transform brokenobject;
	//LIGHT HEALTH
	public float hitpoints = 50;
	
	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {
		if (hitpoints <= 0) {
			//we create the broken object in place of the light
			Instantiate (brokenobject,transform.position,transform.rotation);
			//the light is destroyed
			Destroy (gameObject);
		}
	}
	
	//damage received from bullet
	//received message from bullet script
	void Damage(float damage)
	{
		// Called by name through a Damage message. With 50 hitpoints, three hits of 20 break the
		// light on the next Update.
		hitpoints -= damage;
	}
}
