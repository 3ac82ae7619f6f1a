/*
 * Drives a hit-point zombie that walks to the wood8 board, knocks boards wood5 to wood8 loose,
 * then heads for the weaponroot object and hits the player. Starting hitpoints are copied from the
 * spawn component. Damage lowers them, and Update spots each change by comparing against
 * oldhitpoints to play the hit reaction. Boards are freed by turning on gravity and clearing
 * rigidbody constraints, so the chase starts as soon as wood8 leaves a fixed position rather than
 * when it is destroyed. Below zero hitpoints the zombie either explodes on a headshot or plays its
 * death animation, paying spawn money either way.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ZombieControl1 : MonoBehaviour {
	
	private GameObject player;
	private GameObject playerC;
	public PlayerController pc;
	
	
	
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
	private float timer1;
	/// <summary>
	/// Guards the death block together with isAlive; set to 2 once that block has run.
	/// </summary>
	private int t;
	private int tt;
	private Animation anim1;
	private Collider box;
	private int mon;
	public float hitpoints;
    private float oldhitpoints;
	/// <summary>
	/// Fixed position checked against wood8 every frame; any difference switches the zombie from
	/// the door to the chase.
	/// </summary>
	private Vector3 wood8b;
	public int zombgroup;
	private float damage1;
	private bool nuke;
	public bool chase = true;
	public float speed=1f;
	//maybe move this
	private int doorStrengh = 1000;
	
	private bool isAlive = true;
	private float gameTime=1;
	private float deathTime=100;
	
	
	/// <summary>
	/// Unity messaging finds this by name, so SendMessage can reach it although it is private. With
	/// the head component flagged, a damage of 10 removes 10 and then 20 more, 30 in all. Each call
	/// pays 10 money, headshot or not.
	/// </summary>
	private void Damage(float damage)
    {	
		
		hitpoints-=damage;
	
		headshot = headzom.GetComponent<head>().headshot;
		if (headshot)
		{	

			hitpoints = hitpoints -(damage*2);
		}

	
		GameObject.Find("SpawnObject").GetComponent<spawn>().money+=10;
	}
	
	// Use this for initialization
	void Start () {
		
		tt=1;
		t=1;
		wood8b = new Vector3(34.9f, 2.54f, 12.82f);
		// Copied once, so later changes to the spawn hitpoints only affect zombies spawned
		// afterwards.
		hitpoints = GameObject.Find("SpawnObject").GetComponent<spawn>().hitpoints;
		oldhitpoints = hitpoints;
		player = GameObject.FindGameObjectWithTag ("Player");
		playerC = GameObject.FindGameObjectWithTag ("MainCamera");
		if(GameObject.Find("wood8")==null)
	{
	
		
	}
	else
	{
		
	waypoint1.transform.position = GameObject.Find("wood8").transform.position;
	}
		print( GameObject.Find("door"));
		
		print("waypoint set to " + waypoint1.transform.position);
		
		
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
		// if the nuke is called put the health on -1
		if (GameObject.Find("nuk")!=null) {if (GameObject.Find("nuk").GetComponent<nuke>().nuke1) { hitpoints=-1f; }}

		tt=1;
		//make the npc go and disappear
		if (!isAlive) {timer1+=Time.deltaTime;
		// Keeps a dead zombie in place while timer1 counts toward the five seconds after which it
		// is destroyed.
		nav.speed = 0;
		}
		//when it disappears remove it
		if (timer1>5) {Destroy(gameObject);}
				
		
		// Below zero the agent stops at once, including the frames when the nuke has just set -1.
		if (hitpoints<0f)	{nav.speed = 0;
		nav.acceleration = 30;
		}
		// Any change of hitpoints, including the nuke's -1, triggers one hit reaction; storing the
		// new value makes it fire once per change. It freezes the agent, and the attack timer
		// below later restores it.
		if (oldhitpoints !=hitpoints) {
			
			anim.SetBool("attack", true);
			nav.speed = 0;
			nav.acceleration = 100;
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
		
	
		// This reads wood8's position every frame, so the board has to stay in the scene; freed
		// boards are never destroyed here.
		if (GameObject.Find ("wood8").transform.position != wood8b) {
			print("wood8 gone");

			waypoint1.transform.position = GameObject.Find("weaponroot").transform.position;
			nav.SetDestination(waypoint1.transform.position);
			
			if (distance < 6) {
				if (isAlive==true){
					
							
							//make the zombie only fire a bullet when it comes into distance every second
							timer+=1f*Time.deltaTime;
										
				// The first blow lands after one second in range. Resetting to -1.9 spaces later
				// blows 2.9 seconds apart, 200 damage each. Leaving range keeps the timer's value.
				if (timer > 1f) {
											
											player.transform.SendMessageUpwards ("Damage",200f, SendMessageOptions.DontRequireReceiver);	
											timer=-1.9f;
										}
							
							anim.SetBool ("punch", true);
							// The later pair wins, leaving speed 0 and acceleration 100.
							nav.speed = 0;
							nav.acceleration = 30;
							nav.speed = 0;
							nav.acceleration = 100;
				}
				
				
			}
			
			
		}else if (distance < 6) {
			//zombies destroying doors when they are in a set distance away 
			
			doorStrengh--;
			anim.SetBool ("punch", true);
			nav.speed = 0;
			nav.acceleration = 100;
			// Counts as with the other doors: one step per frame within 6 units, the first board
			// at 900 after 100 frames, and cases 700 and 600 skipping a step.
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
		
		// Walking speed 1.5 is restored only while alive, so a dead zombie keeps speed 0.
		if (distance > 6&&isAlive) {
			nav.speed = 1.5f;
			
			anim.SetBool("punch",false);

		}

		gameTime +=1*Time.deltaTime;
		if ( gameTime >=deathTime )	 {
			Destroy (this.gameObject);
			
			
		}
		
		// The death check below reads the head component directly rather than this field.
		if (hitpoints>0) headshot = false;

		// On a headshot the zombie pays 150 here and 200 below, 350 in all; otherwise it pays 200.
		// Destroy is deferred to the end of the frame, so the lines after it still run.
		if (hitpoints<0f && isAlive && t==1) {
				//check headshots and kill the zombie if it has one.
			if (headzom.GetComponent<head>().headshot) {
				print("headshot is true" + damage1);
				GameObject.Find("SpawnObject").GetComponent<spawn>().money+=150;
				Instantiate(spawnobject1, transform.position, transform.rotation);
				Vector3 pos = transform.position;
				// Every rigidbody within 5 units, boards included, is pushed outward with force
				// 250 and an upward modifier of 3.
				Collider[] hitColliders = Physics.OverlapSphere(pos, 5f);
				foreach (Collider hit in hitColliders) {
					
					
					//Only applies to rididbodies in order to push them around
					if (hit.GetComponent<Rigidbody>() !=null) {
						Rigidbody rb = hit.GetComponent<Rigidbody>();
						//Adds the force and the kickback to the throw away objects
						rb.AddExplosionForce(250f, pos, 5, 3f);
					}
				}
				Destroy ( gameObject);
			}
			
			else {
			//set the isalive to false so the zombie doesn't die repeatedly, play the death animation, 
			anim.SetBool ("dead", true);
			box.enabled = false;
			
			// Gives the body five seconds, the same span the timer1 removal uses.
			deathTime = gameTime + 5;
			nav.speed = 0;
			nav.acceleration = 20;
			}
			GameObject.Find("SpawnObject").GetComponent<spawn>().money+=200;
			isAlive = false;
			t=2;
		}
		if (anim.GetBool ("shot")) {
			time2 += Time.deltaTime;
			if (time2 > .3) {
				anim.SetBool ("shot", false);
				time2 = 0f;
			}
		}
		
		// While the attack flag is up, the agent is held still each frame. After 1.25 seconds a
		// live zombie gets speed 1.5 and acceleration 2 back.
		if (anim.GetBool ("attack")) {
			nav.speed = 0;
			nav.acceleration = 20;
			time += Time.deltaTime;
			if (time > 1.25 && isAlive) {
				anim.SetBool ("attack", false);
				
				nav.speed = 1.5f;
				nav.acceleration = 2;
				time = 0f;
			}
		}

	}

}
