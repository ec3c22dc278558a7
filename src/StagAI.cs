/*
 * Walks an animal through its destination points with a NavMeshAgent, and once the static
 * ButtonController.IsFire flag is set, makes it chase the object named Player. Each frame it first
 * snaps to the terrain height, then patrols while attack is false. While IsFire holds, it sets
 * attack and runs toward the player. Inside the stopping distance it halts, plays an attack clip
 * chosen by the object's name, and sends one point of damage to GameManagement's
 * CalculatePlayerHealth.
 */
using UnityEngine;
using System.Collections;

public class StagAI : MonoBehaviour {

	public Transform Myself;
	int index;
	public Transform[] destination;
	NavMeshAgent agent;
	public Transform Player;
	bool is_dead;
	public AudioClip killSound;
	public bool attack;
	
	// Use this for initialization
	void Start () 
	{
		is_dead = false;
		attack = false;
		// Resetting the shared static IsFire here clears any firing state left over when each
		// animal starts.
		ButtonController.IsFire = false;
		index = 0;
		agent = gameObject.GetComponent<NavMeshAgent>();
	
	}
	
	// Update is called once per frame
	void Update () 
	{
		
		Vector3 newpos = Myself.position;
		newpos.y  = Terrain.activeTerrain.SampleHeight(Myself.position) + Terrain.activeTerrain.transform.position.y; 
		transform.position = newpos;	

		// An empty destination array skips patrolling entirely.
		if(destination.Length > 0 && !attack)
		{			
				float dist = Vector3.Distance(Myself.position,destination[index].position);
				if(dist > agent.stoppingDistance)
				{
					agent.SetDestination(destination[index].position);
					animation.clip = animation["walk"].clip;
					animation.CrossFade("walk" , 0.5f,PlayMode.StopAll);
				}
				else
				{
					// With four points, index runs 0 to 3 and then wraps to 0.
					if(index < destination.Length -1)
					 {
						index++;
						
					 }	
					 else
					 {
						index = 0;
						Debug.Log("Destination is 0");
					 }
					 Debug.Log("Index == " + index);
					agent.SetDestination(destination[index].position);
					animation.clip = animation["walk"].clip;
					animation.CrossFade("walk" , 0.5f,PlayMode.StopAll);
					Debug.Log("else");				
				}
			Debug.Log("Shaoooooo");
		}
		if(is_dead)
			{
				agent.SetDestination(Myself.transform.position);
				is_dead = false;
			}
		 // Nothing in this class clears attack after Start, so once IsFire has been seen, the
		 // patrol block stays off.
		 if(ButtonController.IsFire)
		 {
			attack = true;
			float dist = Vector3.Distance(Myself.position,GameObject.Find("Player").transform.position);
			agent.enabled  = true;
			agent.speed = 5;
			agent.acceleration = 8;
			agent.SetDestination(GameObject.Find("Player").transform.position);
			animation.clip = animation["run"].clip;
			animation.CrossFade("run" , 0.5f,PlayMode.StopAll);
			animation.wrapMode = WrapMode.Loop;
			Debug.Log("ABCDED");
			// A name other than the five listed keeps the run clip but still deals damage.
			if(dist < agent.stoppingDistance)
			{
				agent.enabled  = false;
				agent.speed = 0;
				agent.acceleration = 0;
				if(this.gameObject.name == "LION")
				{
					Myself.animation.clip =  animation["jumpAttack"].clip;
					Myself.animation.CrossFade("jumpAttack" , 0.5f,PlayMode.StopAll);
				}
				else if(this.gameObject.name == "BOAR")
				{
					Myself.animation.clip =  animation["attack2"].clip;
					Myself.animation.CrossFade("attack2" , 0.5f,PlayMode.StopAll);
				}
				else if(this.gameObject.name == "RHINOCEROS")
				{
					Myself.animation.clip =  animation["2HitAttack"].clip;
					Myself.animation.CrossFade("2HitAttack" , 0.5f,PlayMode.StopAll);
				}
				else if(this.gameObject.name == "BEAR")
				{
					Myself.animation.clip =  animation["2LegsClawsAttackL"].clip;
					Myself.animation.CrossFade("2LegsClawsAttackL" , 0.5f,PlayMode.StopAll);
				}
				else if(this.gameObject.name == "STANDARD_WOLF")
				{
					Myself.animation.clip =  animation["standBite"].clip;
					Myself.animation.CrossFade("standBite" , 0.5f,PlayMode.StopAll);
				}
				// This is sent on every frame the animal is in range, so damage is 1 per frame;
				// CalculatePlayerHealth ignores it once isDead is set.
				GameObject.Find ("Game Manager").SendMessage("CalculatePlayerHealth",1);
			}
		}
	}
	IEnumerator PlayerDeath()
	{
		yield return new WaitForSeconds(2);
	}
}
