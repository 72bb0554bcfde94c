/*
 * Runs an enemy as a three-state machine: ChangeState stops all coroutines and starts the single
 * loop for the new state. Each loop re-measures the distance to the Player-tagged object every
 * frame and calls ChangeState once a threshold is crossed. Patrol wanders to NavMesh points, chase
 * steers at the player, and attack stops, faces the player and raycasts from the barrel to deal
 * damage.
 */
using System;
using System.Collections;
using System.Collections.Generic;
using System.Linq.Expressions;
using UnityEngine;
using UnityEngine.UI;
using Random = UnityEngine.Random;

[RequireComponent(typeof(DamageManager))]

public class Enemy : MonoBehaviour
{
    public AudioClip fireSound;
    public enum ENEMY_STATE
    {
        PATROL,
        CHASE,
        ATTACK,
    }

    public ENEMY_STATE activeState;
    public int health;

    /// <summary>
    /// With the defaults, chase starts under 20 and attack at 13 or less (attckDistance minus 2).
    /// Attack falls back to chase over 15 and to patrol over 22, so the 2-unit gaps keep the enemy
    /// from flipping states every frame.
    /// </summary>
    public float chaseDistance = 20;
    public float attckDistance =15;
    public float patrolDistance =25;
    protected Transform thisTransform;
    protected Transform playerTransform;
    protected NavMeshAgent Agent;
    private Animator anim;    
    public GameObject Gunbarel;
    public GameObject flash;
    private AudioSource aud;

    /// <summary>
    /// Earliest Time.time for the next shot; a fireRate of 0.5 allows at most two shots per second.
    /// </summary>
    private float nextFire;
    private float fireRate = 0.5f;


    void Start()
    {
        
        aud = GetComponent<AudioSource>();

        anim = GetComponent<Animator>();
        Agent = GetComponent<NavMeshAgent>();        
        // Assumes a Player-tagged object exists at Start; its cached Transform is used by every
        // state loop.
        GameObject player = GameObject.FindGameObjectWithTag("Player");
        
        playerTransform = player.transform;

        thisTransform = transform;
        ChangeState(activeState);
    }

    void FixedUpdate()
    {
    }

    public void ChangeState(ENEMY_STATE state)
    {
        // This also stops the calling loop when a state switches itself, so each caller follows
        // with yield break.
        StopAllCoroutines();
        activeState = state;
        var render = flash.GetComponentInChildren<MeshRenderer>();
        render.enabled = false;

        switch (activeState)
        {
            case ENEMY_STATE.ATTACK:
                StartCoroutine(AI_Attack());
                // Notifies other components on this GameObject that define a matching method; no
                // error is raised if none does.
                SendMessage("Attack", SendMessageOptions.DontRequireReceiver);
                break;
            case ENEMY_STATE.CHASE:
                StartCoroutine(AI_Chase());
                SendMessage("Chase", SendMessageOptions.DontRequireReceiver);
                break;
            case ENEMY_STATE.PATROL:
                StartCoroutine(AI_Patrol());
                SendMessage("Patrol", SendMessageOptions.DontRequireReceiver);
                break;
        }
    }
    IEnumerator AI_Patrol()
    {
        while (activeState == ENEMY_STATE.PATROL)
        {
            // Random point within patrolDistance, snapped to the nearest NavMesh position within
            // the same radius.
            Vector3 randomPosition = Random.insideUnitSphere * patrolDistance;
            randomPosition += thisTransform.position;
            NavMeshHit hit; 
            NavMesh.SamplePosition(randomPosition, out hit,patrolDistance, 3);
            Agent.SetDestination(hit.position);
            anim.SetBool("run", false);
            anim.SetBool("attack", false);
           
            anim.SetBool("walk", false);
            Agent.speed = 1;
            float TotalDistance = Vector3.Distance(thisTransform.position, hit.position );
            float Distance = 0;
            // Seconds allowed equal metres to the target, which fits speed 1: a point 12 units
            // away gets 12 seconds before a new point is picked, whether or not it was reached.
            float TimeOut = Vector3.Distance(thisTransform.position, hit.position);
            float ElapsedTime = 0f;
            while (ElapsedTime < TimeOut)
            {
                ElapsedTime += Time.deltaTime;
                Distance += Time.deltaTime;
               
                if (TotalDistance >= Distance)
                {
                    anim.SetTrigger("walk");
            }
                
                var distance = Vector3.Distance(thisTransform.position, playerTransform.position);

                if (distance < chaseDistance)
                {
                    ChangeState(ENEMY_STATE.CHASE);
                    yield break;
                }
                yield return null;
           }
        }
        
    }

    IEnumerator AI_Chase()
    {
        while (activeState == ENEMY_STATE.CHASE)
        {
            Agent.SetDestination(playerTransform.position);
            anim.SetBool("walk", false);
            anim.SetBool("attack", false);
            
            anim.SetBool("run", true);
            Agent.speed = 5;
            var distance = Vector3.Distance(thisTransform.position, playerTransform.position);

            if (distance <= attckDistance - 2)
            {
                ChangeState(ENEMY_STATE.ATTACK);
                yield break;
            }
            if (distance > chaseDistance)
            {
                ChangeState(ENEMY_STATE.PATROL);
                yield break;
            }
            yield return null;
        }
    }

    IEnumerator AI_Attack()
    {
        while (activeState == ENEMY_STATE.ATTACK)
            {
            // The agent stays stopped while attacking; both exits below Resume it before switching
            // so the next state can move.
            Agent.Stop();
            var render = flash.GetComponentInChildren<MeshRenderer>();
            render.enabled = false;
            
               
                thisTransform.LookAt(playerTransform);
                anim.SetBool("run", false);
                anim.SetBool("attack", true);
            // Shots happen only while animator layer 0 is in the Fire state.
            if (anim.GetCurrentAnimatorStateInfo(0).IsName("Fire"))
            {
                Vector3 direction = (playerTransform.transform.position - Gunbarel.transform.position).normalized;
                Ray ray = new Ray(Gunbarel.transform.position, direction);                 
                RaycastHit hit; 
                if (Physics.Raycast(ray, out hit, 200))
                {
                    Debug.DrawLine(ray.origin, hit.point);
                    if (hit.collider.tag == "Player")
                    {
                        attckDistance = 15;
                        // A shot at Time.time 4.0 sets nextFire to 4.5; the flash shown here is
                        // hidden again on the next frame.
                        if (Time.time > nextFire)
                        {
                            
                            render.enabled = true;
                            aud.PlayOneShot(fireSound, 3F);
                            nextFire = Time.time + fireRate;
                            //get player hit scrit refference
                            PlayerController playerhealth = hit.collider.GetComponent<PlayerController>();
                            if (playerhealth != null)
                            {
                                playerhealth.TakeDamage(10);
                                
                            }
                            
                        }
                    } else
                    {
                        // A blocked ray shrinks the range to 7–10, so the check below can send the
                        // enemy back to chase to close in. At 13 units with a range of 8.5, chase
                        // resumes and re-enters attack only at 6.5 or less.
                        attckDistance = Random.Range(7f, 10f);
                        anim.SetTrigger("run");
                        Agent.SetDestination(playerTransform.position);
                    }

                }
                else print("not hitting");


                    
            }
                                        
                // Runs every frame whether or not a shot was taken, so distance alone decides when
                // to leave attack.
                var distance = Vector3.Distance(thisTransform.position, playerTransform.position);
                if (distance > chaseDistance + 2)
                {
                    Agent.Resume();
                    ChangeState(ENEMY_STATE.PATROL);
                    yield break;
                }
                if (distance > attckDistance)
                {
                    Agent.Resume();
                    ChangeState(ENEMY_STATE.CHASE);
                    yield break;
                }
                yield return null;
            }
            

        yield break;
    }

}
