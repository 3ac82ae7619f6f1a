/*
 * Drives a hit-point zombie that heads for the wood4 board, knocks boards wood5 to wood8 loose,
 * then goes for weaponroot and hits the player every frame while close. Hitpoints come from the
 * spawn component and are lowered by Damage. Update compares them against oldhitpoints to play a
 * hit reaction. Once they fall below zero, the zombie explodes on a headshot or plays its death
 * animation, paying spawn money in both cases. The chase starts when wood4 leaves the fixed
 * position held in wood8b.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;


public class ZombieControl2 : MonoBehaviour {
	
	private GameObject player;
	private GameObject playerC;
	public PlayerController pc;
	
	private NavMeshAgent agent;
	private float shots;
	private float time;
	private NavMeshAgent nav;
	private Animator anim;
	public GameObject waypoint1;
	public GameObject spawnobject1;
	private GameObject zomb;
	public bool attack;
	public bool follow;
	public bool headshot;
	public GameObject headzom;
	public float timer;
	private float time2;
	private Animation anim1;
	private Collider box;
	public float hitpoints;
    private float oldhitpoints;
	/// <summary>
	/// Fixed position that wood4's position is compared against each frame; any difference starts
	/// the chase.
	/// </summary>
	private Vector3 wood8b;
	public bool chase = true;
	public float speed = 1f;
	//maybe move this
	private int doorStrengh = 1000;
	
	private bool isAlive = true;
	private float gameTime=1;
	private float deathTime=100;
	
	
	/// <summary>
	/// Lowers hitpoints by the damage alone, with no headshot bonus and no money. Unity messaging
	/// can reach it by name although it is private.
	/// </summary>
	private void Damage(float damage)
    {	
		
		hitpoints-=damage;
	}
	
	// Use this for initialization
	void Start () {
		
		wood8b = new Vector3(34.9f, 2.54f, 12.82f);
		hitpoints = GameObject.Find("SpawnObject").GetComponent<spawn>().hitpoints;
		oldhitpoints = hitpoints;
		player = GameObject.FindGameObjectWithTag ("Player");
		playerC = GameObject.FindGameObjectWithTag ("MainCamera");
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
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
		//set navigation to the ring
		nav.SetDestination ( waypoint1.transform.position);
		
	}

	// Update is called once per frame
	void Update ()

	{
// Fires once per change because oldhitpoints is updated at the end. It stops the agent, and the
// attack timer below restores it.
if (oldhitpoints !=hitpoints) {
			anim.SetBool("attack", true);
			agent.speed = 0;
			agent.acceleration = 100;
			print("hit696");

			if (anim.GetCurrentAnimatorStateInfo(0).IsName("hit"))
			{
					anim.SetBool("shot",true);
			}		
			if(anim.GetCurrentAnimatorStateInfo(0).IsName("zombie_attack"))
			{
					anim.SetBool("shot",true);
			}
			oldhitpoints = hitpoints;
		}

		float distance = Vector3.Distance (waypoint1.transform.position, transform.position);
		distance = Mathf.Abs(distance);
	
		// Reads wood4 every frame, so the board must stay in the scene; boards here are only
		// freed, never destroyed.
		if (GameObject.Find ("wood4").transform.position != wood8b) {
			print("wood8 gone");

			waypoint1.transform.position = GameObject.Find("weaponroot").transform.position;
			agent.SetDestination(waypoint1.transform.position);
			
			if (distance < 6) {
				// Sends 10 damage each frame while alive and in range, with no spacing between
				// blows.
				if (isAlive==true){player.transform.SendMessageUpwards ("Damage",10f, SendMessageOptions.DontRequireReceiver);	
				anim.SetBool ("punch", true);
				}
			}
			
			
		}else if (distance < 6) {
			// One step per frame within 6 units. Boards wood5 to wood8 drop at 900, 800, 700 and
			// 600, with cases 700 and 600 skipping a step.
			doorStrengh--;
			anim.SetBool ("punch", true);
			switch (doorStrengh) { 

				case 900:
					
					GameObject.Find("wood5").GetComponent<Rigidbody>().useGravity = true;
					GameObject.Find("wood5").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
					break;
				case 800:
					
					GameObject.Find("wood6").GetComponent<Rigidbody>().useGravity = true;
					GameObject.Find("wood6").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
					break;
				case 700:
					doorStrengh--;
					GameObject.Find("wood7").GetComponent<Rigidbody>().useGravity = true;
					GameObject.Find("wood7").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
					break;
				
				case 600:
					doorStrengh--;
					GameObject.Find("wood8").GetComponent<Rigidbody>().useGravity = true;
					GameObject.Find("wood8").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
					
					anim.SetBool ("punch", false);
					chase = false;
					break;
			}

			
		}

		// At exactly 6 units the punch flag is left as it was.
		if (distance > 6) {
			anim.SetBool("punch",false);
		}

		gameTime +=1*Time.deltaTime;
		if ( gameTime >=deathTime )	 {
			Destroy (this.gameObject);
						
		}
		
		if (hitpoints>0) headshot = false;

		// isAlive makes this run once. A headshot pays 100 here plus 100 below and destroys the
		// zombie with an explosion push within 5 units. Otherwise it pays 100, and the body stays
		// five more seconds.
		if (hitpoints<0f && isAlive) {
			
			if (headzom.GetComponent<head>().headshot) {
				print("headshot is true");
				//makes money
				GameObject.Find("SpawnObject").GetComponent<spawn>().money+=100;
				//explodes
				Instantiate(spawnobject1, transform.position, transform.rotation);
				Vector3 pos = transform.position;
				Collider[] hitColliders = Physics.OverlapSphere(pos, 5f);
				foreach (Collider hit in hitColliders) {
					
					
					//Only applies to rididbodies in order to push them around
					if (hit.GetComponent<Rigidbody>() !=null) {
						Rigidbody rb = hit.GetComponent<Rigidbody>();
						//Adds the force and the kickback to the throw away objects
						rb.AddExplosionForce(250f, pos, 5, 3f);
					}
				}
				// Destroy is deferred to the end of the frame, so the money and isAlive lines
				// below still run.
				Destroy (gameObject);
				
			}
			
			else {
			//set the isalive to false so the zombie doesn't die repeatedly, play the death animation, 
			anim.SetBool ("dead", true);
			box.enabled = false;
			
			deathTime = gameTime + 5;
			agent.speed = 0;
			agent.acceleration = 20;
			}
			//adds money
			GameObject.Find("SpawnObject").GetComponent<spawn>().money+=100;
			isAlive = false;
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
			// After 1.25 seconds a live zombie moves again at speed 1 and acceleration 2; a dead
			// one stays still.
			if (time > 1.25 && isAlive) {
				anim.SetBool ("attack", false);
				
				agent.speed = 1;
				agent.acceleration = 2;
				time = 0f;
			}
		}

	}

}
