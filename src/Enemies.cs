using System.Collections;
using System.Collections.Generic;
using UnityEngine ;
using UnityEngine.UI;

//WE NEED THIS SCRIPT ON THE ENEMY
[RequireComponent(typeof (DamageManager))]
[RequireComponent(typeof(CharacterController))]
public class Enemies : MonoBehaviour {
	//// DEFINE STATES FIRST THEN USE STATES////////

	// Here we are initialising our State Variables. We add new states by adding them to the list in the order you want them to appear in the inspector

	//Enum for Enemies States
	//define several conditions which can be defined as different things 
	public enum ENEMY_STATE
	{
		PATROL,
		CHASE,
		ATTACK

	};

	//initial state set to patrol 
	public ENEMY_STATE activeState;
	
	//enemey health
	public int health;

	protected Transform thisTransform;
	protected Transform playerTransform;
	protected NavMeshAgent Agent;

	//this is used for enemy bullets
	public GameObject Bullets;
	
	
	
	//SETTING OUR RANGES FOR THE ENEMY
	public float chaseDistance = 10.0f; // Distance the character will begin to get suspicious and possibly chase the player.
	public float attckDistance = 0.1f; // Distance the character will stop running and start shootings
	public float patrolDistance = 10.0f;
	
	//SETTING ANIMATIONS FOR ENEMY AI
	public string RunPose = "WalkIdle";
	public string IdlePose = "Idle";
	public string ChasePose = "RunForward";

	// Use this for initialization
	//WHEN THE GAME STARTS
	void Start () {
		Agent = GetComponent<NavMeshAgent>();
		// Needs an object tagged "Player" when Start runs. Without one, player is null and the
		// next line throws.
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		playerTransform = player.transform;	
		//variables in unity standard
		thisTransform = transform;
		// Starts the loop for whatever state was set in the Inspector, so an enemy can begin in
		// any state.
		ChangeState(activeState);
	}
	//WE CALL THIS IN START
	public void ChangeState (ENEMY_STATE state)
	{
		// Stops the previous state's coroutine so only one state loop runs. This also stops the
		// calling coroutine, which is why each caller does yield break straight after.
		StopAllCoroutines ();
		
		activeState = state;
		
		//we move through all three states PATROL CHASE AND ATTACK
		switch (activeState) 
		{
		// Here we are calling the attack coroutine if the AI is in the ATTACK state 
		// By using switch we can have several mutually exclusive actions based 
		//case 0, etc if the active state matches with the constant
		case ENEMY_STATE.ATTACK :
			StartCoroutine(AI_Attack());
			break;
		case ENEMY_STATE.CHASE :
			StartCoroutine(AI_Chase());
			break;
		case ENEMY_STATE.PATROL :
			StartCoroutine(AI_Patrol());
			break;
		}
	}
	
	IEnumerator AI_Patrol()
	{
		while (activeState == ENEMY_STATE.PATROL) 
		{
			// The point can be up to patrolDistance away in any direction, up or down included.
			// SamplePosition then snaps it to the nearest NavMesh point within that same radius.
			Vector3 randomPosition = Random.insideUnitSphere * patrolDistance;
			randomPosition += thisTransform.position;
			
			NavMeshHit hit;
			
			// The last argument is an area bit mask; 3 admits areas 0 and 1.
			NavMesh.SamplePosition(randomPosition , out hit , patrolDistance, 3);			

			//ANIMATIONS
			//PLAY PATROL ANIMATION
			GetComponent<Animation>().CrossFade(RunPose, 0.3f);
			//PATROL SPEED
			Agent.speed = 1;

			Agent.SetDestination (hit.position);
			
			// A leg ends within 1 unit of the point or after 10 seconds, so an unreachable point
			// cannot stall the patrol. The outer loop then picks a new point.
			float ArrivalDistance = 1.0f;
			
			float TimeOut = 10.0f;
			float ElapsedTime = 0.0f;//Counter
			
			// Calculating our current distance from the targets position
			while(Vector3.Distance(thisTransform.position, hit.position) > ArrivalDistance && ElapsedTime < TimeOut)		
			{
				
				if(!Agent.pathPending) 
				{
					if(Agent.remainingDistance <= Agent.stoppingDistance)
					{
						// Plays the idle pose only once the agent has actually stopped, not merely
						// when it is near the goal.
						if(!Agent.hasPath || Agent.velocity.sqrMagnitude == 0.0f)
						{
							//PLAY IDLE ANIMATION
							GetComponent<Animation>().CrossFade(IdlePose, 0.3f);
						}
					}
				}
				ElapsedTime += Time.deltaTime;
				
				// Get the distance between the AI and the target
				// If its within our chaseDistance we switch states. This creates our detection zone
				float distance = Vector3.Distance(thisTransform.position,playerTransform.position);
				
				//IF WE ARE BELOW CHASE DISTANCE THEN CHANGE TO Chase MODE
				if(distance < chaseDistance)
				{
					ChangeState(ENEMY_STATE.CHASE);
					yield break ;
				}
				yield return null;
			}
		}
	}
	//END PATROL
	
	//CHASE MODE
	IEnumerator AI_Chase()
	{
		while (activeState == ENEMY_STATE.CHASE) 
		{
			//PLAY ANIMATION
			GetComponent<Animation>().CrossFade(ChasePose, 0.3f);
			//CHASE SPEED
			Agent.speed = 5;
			
			//The AI is constantly telling the navmesh agent to chase the target
			//In this manner we can change states and keep our code relatively streamline
			
			//DESTINATION TO PLAYER
			Agent.SetDestination(playerTransform.position);
			
			//SET THE DISTANCE BETWEEN ENEMEY AND PLAYER
			float distance = Vector3.Distance(thisTransform.position,playerTransform.position);
			
			//THIS CHECKS IF AI IS WITHIN OUR ATTACK DISTANCE
			if (distance < attckDistance) 
			{
				ChangeState(ENEMY_STATE.ATTACK);
				yield break;
			}
			
			// CHECKS IF THE PLAYER IS STILL WITHIN OUR CHASE DISTANCE
			//IF FALSE, GO TO PATROL MODE
			if (distance > chaseDistance) 
			{
				ChangeState(ENEMY_STATE.PATROL);
				yield break ;
			}

			yield return null;
		}
	}
	//END CHASE MODE
	
	//ATTACK MODE
	IEnumerator AI_Attack()
	{
		//RUN ONLY IF IN ATTACK MODE
		while (activeState == ENEMY_STATE.ATTACK) 
		{
			//Enemey Position
			print("Current position "+thisTransform.position);
			
			int choice = Random.Range(0,0);
			print(choice);
				
			// Picks a point within 5 units on x and z, at height 0. A new point is chosen on every
			// attack frame.
			Vector3 newPosition = new Vector3 (Random.Range(thisTransform.position.x - 5f, thisTransform.position.x + 5f),0, Random.Range(thisTransform.position.z - 5f,thisTransform.position.z +5));
			print("New Position "+newPosition);
			
			//LookAt The Tank To THe Player
			thisTransform.LookAt(playerTransform);
			
			// Attack speed 3 sits between patrol speed 1 and chase speed 5.
			Agent.speed = 3;
			
			Agent.SetDestination (newPosition);
			
			//SET THE DISTANCE BETWEEN ENEMEY AND PLAYER
			float distance = Vector3.Distance(thisTransform.position,playerTransform.position);
			
			//IF PLAYER IS OUT OF CHASE DISTANCE GO BACK TO PATROL
			if (distance > chaseDistance) 
			{
				ChangeState(ENEMY_STATE.PATROL);
				yield break ;
			}
			
			//IF PLAYER IS OUT OF ATTACK DISTANCE
			//CHANGES STATE TO CHACE
			if (distance > attckDistance) 
			{
				ChangeState(ENEMY_STATE.CHASE);
				yield break;
			}

			yield return null;
		}
	}
	//END ATTACK MODE	
}//END ALL CODE
