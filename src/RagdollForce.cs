/*
 * At Start, sets every Rigidbody on this object and its children to startingVelocity once; later
 * physics then runs unchanged.
 */
using UnityEngine;

public class RagdollForce : MonoBehaviour 
{
public Vector3 startingVelocity = Vector3.zero;

	void Start () 
    {
		Rigidbody[] childRigidbodies = gameObject.GetComponentsInChildren<Rigidbody>();
		 
		foreach(Rigidbody rigidBody in childRigidbodies)
        {
			rigidBody.velocity = startingVelocity;
        }	
	}
	
	void Update () 
    {
	
	}
}
