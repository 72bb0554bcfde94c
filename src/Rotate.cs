/*
 * Spins its object around the Y axis at rotSpeed degrees per second.
 */
using UnityEngine;

public class Rotate : MonoBehaviour {

	public float rotSpeed = 60.0f;
	
	void Start () {
	
	}
	
	void Update () {
		transform.Rotate(0, rotSpeed * Time.deltaTime, 0);
	}
}
