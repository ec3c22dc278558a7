/*
 * Moves an enemy around a loop of waypoints with a NavMeshAgent, and sends it running to an escape
 * point while the isAttack flag on the GameManagement under "Game Manager" is set. Each frame
 * Update first snaps the object to the height of the active terrain and then calls
 * EnemyPatrolling, which picks one of the two modes from that flag. At the escape point the agent
 * stops, an idle loop plays and Patrollback starts. Five seconds later Patrollback restores patrol
 * speed, clears isAttack on the shared manager and resumes patrolling.
 */
using UnityEngine;
using System.Collections;

[RequireComponent(typeof(AudioSource))]

public class EnemyAI : MonoBehaviour {
	
	/// <summary>
	/// The waypoints are visited in array order and wrap back to the first after the last; index
	/// starts at 0.
	/// </summary>
	public Transform[] WayPoint;//patrolling position
	public Transform  Myself;
	Vector3 newpos;
	public Transform Player;
	NavMeshAgent navAgent;
	public AudioClip FiringSound;
	int index;
	public AudioClip killSound;
	GameManagement attackScript;
	public Transform EscapePoint;
	bool waiting;
	// Use this for initialization
	void Start ()
	{
		// This needs a scene object named "Game Manager" that carries GameManagement, because its
		// isAttack flag drives the mode switch.
		attackScript = GameObject.Find ("Game Manager").GetComponent<GameManagement> ();
		navAgent = gameObject.GetComponent<NavMeshAgent> ();
		//for animation setup
		animation.clip = animation["WalkForward"].clip;
		animation.CrossFade("WalkForward",1f,PlayMode.StopAll);
		animation.wrapMode = WrapMode.Loop;
	}
	
	// Update is called once per frame
	void Update () 
	{
		//for positioning the game object at y axis
		newpos = Myself.position;
		// SampleHeight gives the height relative to the terrain, so the terrain's own y is added
		// to get a world height.
		newpos.y  = Terrain.activeTerrain.SampleHeight(Myself.position) + Terrain.activeTerrain.transform.position.y; 
		Myself.transform.position = newpos;	
		//call functions
		EnemyPatrolling ();
	
	}
	void EnemyPatrolling()
	{
		if(WayPoint[index] != null && !attackScript.isAttack)
		{
			float dist = Vector3.Distance(Myself.position,WayPoint[index].position);
			
			// Being within the agent's stopping distance counts as arriving at the waypoint.
			if(dist <= navAgent.stoppingDistance)
			{
				// With three waypoints, index goes 0, 1, 2 and then back to 0.
				if(index < WayPoint.Length-1)
				{
					index++;
				}else
				{
					index = 0;
				}
				navAgent = gameObject.GetComponent<NavMeshAgent>();
				navAgent.enabled = true;
				navAgent.SetDestination(WayPoint[index].position);
			}
			else
			{
				
				navAgent.enabled = true;
				navAgent.SetDestination(WayPoint[index].position);
				//for animation
				animation.clip = animation["WalkForward"].clip;
				animation.CrossFade("WalkForward",1f,PlayMode.StopAll);
				animation.wrapMode = WrapMode.Loop;
			}
			Myself.rotation = Quaternion.Slerp(Myself.rotation,Quaternion.LookRotation(WayPoint[index].position-Myself.position),1f*Time.deltaTime);
			Myself.LookAt(WayPoint[index].position);
			
		}

		// While isAttack stays true, the patrol block above is skipped and only this escape block
		// runs.
		if(EscapePoint && attackScript.isAttack)
		{
			float dist = Vector3.Distance(Myself.position,EscapePoint.position);
			if(dist <= navAgent.stoppingDistance)
			{
				// The agent is disabled and its speed and acceleration set to zero, so it stays
				// still until Patrollback re-enables it.
				navAgent.enabled = false;
				navAgent.speed = 0 ;
				navAgent.acceleration = 0 ;
				
				//Enemy Idle Animation
				animation.clip = animation["Idle1"].clip;
				animation.CrossFade("Idle1",1f,PlayMode.StopAll);
				animation.wrapMode = WrapMode.Loop;
				
				// Started once a stay at the escape point; Patrollback clears waiting when it ends.
				if(!waiting)
				{
					waiting = true;
					StartCoroutine(Patrollback());
				}
				
			}
			else 
			{
				navAgent.SetDestination(EscapePoint.position);
				animation.clip = animation["RunForward"].clip;
				animation.CrossFade("RunForward",1f,PlayMode.StopAll);
				animation.wrapMode = WrapMode.Loop;
				// This is the running speed; Patrollback later sets the patrol values of 2.5 speed
				// and 5 acceleration.
				navAgent.speed = 3.5f;
				navAgent.acceleration = 8;
				
			}
			Myself.rotation = Quaternion.Slerp(Myself.rotation,Quaternion.LookRotation(EscapePoint.position-Myself.position),1f*Time.deltaTime);
			Myself.LookAt(EscapePoint.position);
			
		}
	}
	/// <summary>
	/// Clearing isAttack ends escape mode for every reader of that manager, and one patrol step
	/// then runs at once instead of waiting for the next Update.
	/// </summary>
	IEnumerator Patrollback()
	{
		
		yield return new WaitForSeconds(5f);
		waiting = false;
		navAgent.enabled = true;
		navAgent.speed = 2.5f;
		navAgent.acceleration = 5;
		attackScript.isAttack = false;
		EnemyPatrolling();
	}
	
	
	
}
