using UnityEngine;

/* The enemy's damage receiver: Enemy, Enemies and PostEnemy require it.
 */
public class DamageManager : MonoBehaviour {
	//ENEMY HEALTH
	public float hitpoints = 100;
	
	// Update is called once per frame
	void Update () {
		if (hitpoints <= 0) {
			//one enemy less for the mission
			Shared.Enemies--;
			//the enemy is destroyed
			Destroy (gameObject);
		}
	}
	
	//damage received from bullet
	//received message from bullet script
	void Damage(float damage)
	{
		hitpoints -= damage;
	}
}
