/*
 * Drives a zombie that walks to the wood4 board, breaks the door one board at a time, then heads
 * for the weaponroot object and hurts the player while close. Start points the NavMeshAgent at
 * waypoint1. Update counts door hits down and destroys wood1 to wood4 at set counts; once wood4
 * can no longer be found, the zombie switches to the chase. Ball collisions feed shots, and past
 * five the zombie pays the spawn component, plays its death animation and is removed five seconds
 * later. If that never happens, it is destroyed after about 99 seconds of play, since gameTime
 * starts at 1 and deathTime at 100.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class ZombieControl : MonoBehaviour {
	
	private GameObject player;
	private GameObject playerC;
	public PlayerController pc;
	public bool chase = true;
	
	private NavMeshAgent agent;
	private float shots;
	private float time;
	private NavMeshAgent nav;
	private Animator anim;
	public GameObject waypoint1;
	private GameObject zomb;
	public bool attack;
	public bool follow;
	public float timer;
	private float time2;
	private Animation anim1;
	private Collider box;
	private int mon;
	public float speed = 1f;

	//maybe move this
	private int doorStrengh = 1000;
	
	private bool isAlive = true;
	private float gameTime=1;
	private float deathTime=100;
	private void OnCollisionEnter(Collision col)
	//handles when the ball collides with the zombie
	{
		// A Ball hit always adds one shot and freezes the agent, and adds a second if the animator
		// is already in the "hit" state, so the shots > 5 check can be reached in as few as three
		// hits.
		if (col.gameObject.tag == "Ball") {
			
			anim.SetBool("attack", true);
			agent.speed = 0;
			agent.acceleration = 100;
			shots++;
			print("hit696");
		
		}

		if(col.gameObject.tag == "Ball")
		{
		
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("hit"))
			{
				
				anim.SetBool("shot",true);
				shots++;
				
			}
		}
	}
	
	// Use this for initialization
	void Start () {
		
		
		player = GameObject.FindGameObjectWithTag ("Player");
		playerC = GameObject.FindGameObjectWithTag ("MainCamera");
		// With no wood4 in the scene, waypoint1 keeps the position it was placed at.
		if(GameObject.Find("wood4")==null)
	{
		
	}
	else
	{
		
	waypoint1.transform.position = GameObject.Find("wood4").transform.position;
	}
		print( GameObject.Find("door"));
		
		print("waypoint set to " + waypoint1.transform.position);
		
		
		// agent and nav hold the same NavMeshAgent, so speed changes through agent and
		// destinations through nav act on one agent.
		agent = GetComponent<NavMeshAgent> ();
		nav = GetComponent<NavMeshAgent> ();
		anim = GetComponent<Animator> ();
		box = GetComponent<Collider> ();
		// This moves only one frame's worth, speed times deltaTime: about 0.017 units at speed 1
		// and 60 fps.
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
		
		//set navigation to the ring
		nav.SetDestination ( waypoint1.transform.position);
		
	}

	// Update is called once per frame
	void Update ()
	{
		// Pins the main camera to a fixed position every frame.
		Vector3 newCam = new Vector3 (10f, 5.4f, 15f);
		playerC.transform.position = newCam;
		float distance = Vector3.Distance (waypoint1.transform.position, transform.position);
		distance = Mathf.Abs(distance);
			

		// The boards are destroyed with a one second delay, so wood4 is still found for about a
		// second after the 600 case.
		if(GameObject.Find("wood4")==null)
		{
			print("wood4 gone");

			waypoint1.transform.position = GameObject.Find("weaponroot").transform.position;
			agent.SetDestination(waypoint1.transform.position);
			
			if (distance < 6 && isAlive) {
				
				// 10 damage is sent on every frame spent alive within 6 units; nothing here limits
				// how often.
				player.transform.SendMessageUpwards ("Damage",10f, SendMessageOptions.DontRequireReceiver);	
				anim.SetBool ("punch", true);
			}
			
			
		}else if (distance < 6) {
				//zombie destroying the door
				doorStrengh--;
			anim.SetBool ("punch", true);
			// doorStrengh drops by one each frame within 6 units, so from 1000 the first board
			// goes after 100 frames. Cases 700 and 600 take one more off, so 699 and 599 are
			// skipped. Below 600 no case matches, and the zombie keeps punching until wood4 is
			// gone.
			switch (doorStrengh) { 

				case 900:
					
					GameObject.Destroy(GameObject.Find("wood1"),1);
					break;
				case 800:
					
					GameObject.Destroy(GameObject.Find("wood2"),1);
					break;
				case 700:
					doorStrengh--;
					GameObject.Destroy(GameObject.Find("wood3"),1);
					anim.SetBool ("punch", false);
					break;
				
				case 600:
					doorStrengh--;
					
					GameObject.Destroy(GameObject.Find("wood4"),1);
					anim.SetBool ("punch", false);
					chase = false;
					break;
					
			}

			
		}

		// At exactly 6 units neither branch touches the punch flag.
		if (distance > 6) {
			anim.SetBool("punch",false);
			
		}

		gameTime +=1*Time.deltaTime;
		if ( gameTime >=deathTime )	 {
			GameObject.Destroy (this.gameObject);
						
		}

		// Clearing isAlive makes this block run once, so the 100 money is paid only once.
		if (shots > 5 && isAlive) {
			//find the score and increase it
			GameObject.Find ("SpawnObject").GetComponent<spawn>().money+=100;
				
			//set the isalive to false so the zombie doesn't die repeatedly, play the death animation, 
			isAlive = false;
			anim.SetBool ("dead", true);
			box.enabled = false;
			
			// deathTime is moved five seconds ahead, so the gameTime check removes the body then.
			deathTime = gameTime + 5;
			agent.speed = 0;
			agent.acceleration = 20;
		}
		
		if (anim.GetBool ("shot")) {
			time2 += Time.deltaTime;
			if (time2 > .3) {
				anim.SetBool ("shot", false);
				time2 = 0f;
			}
		}
		
		if (anim.GetBool ("attack")) {
			time += Time.deltaTime;
			// Only a live zombie gets speed 1 back; after death the agent stays at speed 0.
			if (time > 1.25 && isAlive) {
				anim.SetBool ("attack", false);
				
				agent.speed = 1;
				agent.acceleration = 2;
				time = 0f;
			}
		}


	}

}
