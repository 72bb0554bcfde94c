using System.Collections;
using System.Collections.Generic;
using UnityEngine ;
using UnityEngine.UI;

//WE NEED THIS SCRIPT ON THE ENEMY
[RequireComponent(typeof (DamageManager))]
public class PostEnemy : MonoBehaviour {

	public AudioClip fireSound;
	
	//// DEFINE STATES FIRST THEN USE STATES////////

	float nextFire;
	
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

	//animations for weapon
	Animator anim;
	public GameObject Gunbarel ;   // Drag your Gun Barrel here.
	public GameObject flash;       // Drag the Muzzle Flash Particle here.
	AudioSource aud;
	
	//enemey health
	public int health;

	
	protected Transform thisTransform;
	protected Transform playerTransform;
	protected NavMeshAgent Agent;
	
	
	//SETTING OUR RANGES FOR THE ENEMY
	public float chaseDistance = 20.0f; // Distance the character will begin to get suspicious and possibly chase the player.
	public float attckDistance = 15.0f; // Distance the character will stop running and start shootings
	/// <summary>
	/// With patrolDistance 1, patrol legs are short.
	/// </summary>
	public float patrolDistance = 1f;
	
	float fireRate = 0.5f;
	// Use this for initialization
	//WHEN THE GAME STARTS
	void Start () {
		aud = GetComponent<AudioSource> ();
		anim = GetComponent<Animator>();
		Agent = GetComponent<NavMeshAgent>();
		GameObject player = GameObject.FindGameObjectWithTag("Player");
		playerTransform = player.transform;	
		//variables in unity standard
		thisTransform = transform;
		ChangeState(activeState);
	}
	//WE CALL THIS IN START
	public void ChangeState (ENEMY_STATE state)
	{
		StopAllCoroutines ();
		
		activeState = state;
		// The muzzle flash is hidden on every state change, so it never stays lit after attack
		// ends.
		MeshRenderer flashRender = flash.GetComponentInChildren<MeshRenderer>();
		//we move through the PATROL AND ATTACK states
		flashRender.enabled = false;
		// Only ATTACK and PATROL start a loop. Any other state leaves the enemy with no coroutine
		// running.
		switch (activeState) 
		{
		// Here we are calling the attack coroutine if the AI is in the ATTACK state 
		// By using switch we can have several mutually exclusive actions based 
		//case 0, etc if the active state matches with the constant
		case ENEMY_STATE.ATTACK :
			StartCoroutine(AI_Attack());
			// DontRequireReceiver means no error is logged when nothing on this object handles
			// Attack or Patrol.
			SendMessage("Attack",SendMessageOptions.DontRequireReceiver);
			break;
		case ENEMY_STATE.PATROL :
			StartCoroutine(AI_Patrol());
			SendMessage("Patrol",SendMessageOptions.DontRequireReceiver);
			break;
		}
	}
	
	IEnumerator AI_Patrol()
	{
		while (activeState == ENEMY_STATE.PATROL) 
		{
			Vector3 randomPosition = Random.insideUnitSphere * patrolDistance;
			randomPosition += thisTransform.position;
			
			NavMeshHit hit;
			
			// Area mask 1 limits the sample to area 0.
			NavMesh.SamplePosition(randomPosition , out hit , patrolDistance, 1);			

			//ANIMATIONS
			//PLAY PATROL ANIMATION
			Agent.SetDestination (hit.position);
			anim.SetBool ("attack", false);
			
			//END ANIMATIONS
			anim.SetBool ("walk", true);
			//PATROL SPEED
			Agent.speed = 1;
			// Each leg lasts 2 seconds whether or not the point is reached. The player is checked
			// on every frame meanwhile.
			float TimeOut = 2.0f;
			float ElapsedTime = 0.0f;//Counter

			while(ElapsedTime < TimeOut)
			{
				ElapsedTime += Time.deltaTime;
				// Get the distance between the AI and the target
				// If its within our attckDistance we switch states. This creates our detection zone
				float distance = Vector3.Distance(thisTransform.position,playerTransform.position);
				
				//IF WE ARE BELOW ATTACK DISTANCE THEN CHANGE TO ATTACK MODE
				if(distance < attckDistance)
				{
					ChangeState(ENEMY_STATE.ATTACK);
					
					yield break ;
				}
				yield return null;
			}
		}
	}
	
	//END PATROL
	
	//ATTACK MODE
	IEnumerator AI_Attack()
	{
		//RUN ONLY IF IN ATTACK MODE
		while (activeState == ENEMY_STATE.ATTACK) 
		{
			//we need to stop the navmesh for the attack algorithm
			Agent.Stop();
			// The flash is hidden at the start of each attack frame and shown only on the frame a
			// shot fires, so it lasts one frame per shot.
			MeshRenderer render = flash.GetComponentInChildren<MeshRenderer>();
			render.enabled = false;

			thisTransform.LookAt(playerTransform);
			anim.SetBool ("walk", false);
			anim.SetBool ("attack", true);
			
			// Shots happen only while layer 0 is in the Fire state, which ties shooting to the
			// animation.
			if (anim.GetCurrentAnimatorStateInfo (0).IsName ("Fire")) // if the animator state is in attack...
			{
				Vector3 direction = (playerTransform.transform.position - Gunbarel.transform.position).normalized; 
				//cast a ray from the point to the target 
				Ray ray = new Ray(Gunbarel.transform.position,direction); 
				RaycastHit hit; 
				// The ray reaches 200 units from the barrel toward the player; anything in between
				// takes the hit.
				if(Physics.Raycast(ray,out hit,200f))
				{ 
					
					// The gap before the next shot is redrawn on every hit, between 0.1 and 0.5
					// seconds.
					fireRate = UnityEngine.Random.Range(0.1f, 0.5f); 
					Debug.DrawLine (ray.origin, hit.point);
					if (hit.collider.tag == "Player")
					{
						// With fireRate 0.3 and a shot at 10.0 s, the next shot can come only
						// after 10.3 s.
						if (Time.time > nextFire ) 
						{
							render.enabled = true;
							aud.PlayOneShot(fireSound , 3);
							nextFire = Time.time + fireRate;
							PlayerController playerhealth = hit.collider.GetComponent<PlayerController>();
							
							//you need to send messege out to the user
							if(playerhealth != null)
							{
								// Each shot removes 10 health, and only when the hit collider
								// carries PlayerController.
								playerhealth.TakeDamage(10);
							}
							print ("Dhuz");
						}
					}
					else
					{
						// When something else blocks the line, attckDistance is redrawn between 51
						// and 55. Patrol then switches to attack at that longer range.
						attckDistance = UnityEngine.Random.Range(51f, 55f); 
					}
				}
				else
				{
					print ("not hitting");
				}
			}
			
			//check for distance based on different criterias
			float distance = Vector3.Distance(thisTransform.position,playerTransform.position);
			
			// Attack ends once the player is beyond attckDistance, the range patrol enters it at.
			if(distance > attckDistance)
			{
				// The agent was stopped for the attack, so it is resumed before patrolling or it
				// would not move.
				Agent.Resume();
				ChangeState(ENEMY_STATE.PATROL);
				yield break ;
			}
			
			yield return null;
		}
	}
	
}//END ALL CODE
