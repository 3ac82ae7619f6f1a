/*
 * Drives a hit-point zombie that walks to the wood4 board, knocks boards wood1 to wood4 loose with
 * gravity, then goes for weaponroot and strikes the player at spaced intervals. Starting hitpoints
 * come from the spawn component. Damage lowers them with a headshot bonus and pays money per hit,
 * and Update spots each change by comparing with oldhitpoints. When wood4 leaves the fixed
 * position in wood4b, the chase starts. When hitpoints fall below zero, including when a "nuk"
 * object with nuke1 set forces -1, the zombie either explodes on a headshot or plays its death
 * animation.
 */
using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class ZombieControl3 : MonoBehaviour {
	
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
	private Rigidbody RBZ;
	public float hitpoints;
    private float oldhitpoints;
	/// <summary>
	/// Fixed position checked against wood4 each frame; any move, such as the board falling, starts
	/// the chase.
	/// </summary>
	private Vector3 wood4b;
	public int zombgroup;
	public bool chase=true;
	public float speed = 1f;
	//maybe move this
	private int doorStrengh = 1000;
	private bool isAlive = true;
	private float gameTime=1;
	private float deathTime=100;
	/// <summary>
	/// Together with isAlive, keeps the death block to a single run; set to 2 there.
	/// </summary>
	private int t=1;
	
	
	/// <summary>
	/// With the head component flagged, damage of 10 removes 10 and then 20 more, 30 in all. Every
	/// call pays 10 money, and Unity messaging can reach it by name although it is private.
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
		
		wood4b = new Vector3(12.8f, 3f, -10.4f);
		// Copied once at start, so later spawn changes do not affect this zombie.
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
		
		
		nav = GetComponent<NavMeshAgent> ();
		anim = GetComponent<Animator> ();
		box = GetComponent<Collider> ();
		RBZ = GetComponent<Rigidbody>();
		transform.Translate(Vector3.forward * speed * Time.deltaTime);
		
		//set navigation to the ring
		nav.SetDestination ( waypoint1.transform.position);
		}

	// Update is called once per frame
	void Update ()

	{
		// if the nuke is called put the health on -1
		if (GameObject.Find("nuk")!=null) {if (GameObject.Find("nuk").GetComponent<nuke>().nuke1) { hitpoints=-1f; }}
// Storing the new value makes the reaction run once per change, including the nuke's jump to -1.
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
	
		// Walking speed is set to 1.5 each frame here, then zeroed again below while within 6
		// units.
		if (GameObject.Find ("wood4").transform.position != wood4b) {
			nav.speed = 1.5f;
			print("wood4 gone");

			waypoint1.transform.position = GameObject.Find("weaponroot").transform.position;
			nav.SetDestination(waypoint1.transform.position);
			
			if (distance < 6) {
				if (isAlive==true){
					//make the zombie only fire a bullet when it comes into distance every second
					timer+=1f*Time.deltaTime;
					// The first blow comes after one second in range, then every 2.9 seconds,
					// since the timer restarts at -1.9. Each blow sends 200 damage.
					if (timer > 1f) {
						player.transform.SendMessageUpwards ("Damage",200f, SendMessageOptions.DontRequireReceiver);	
						timer=-1.9f;
					}
					anim.SetBool ("punch", true);
					nav.speed = 0;
					nav.acceleration = 30;
					
					
				}
				
				
			}
			
			
		}else if (distance < 6) {
			doorStrengh--;
			anim.SetBool ("punch", true);
			nav.speed = 0;
			nav.acceleration = 100;
			// Boards wood1 to wood4 are freed at counts 900, 800, 700 and 600, the first after 100
			// frames within 6 units. Cases 700 and 600 skip a step.
			switch (doorStrengh) { 

				case 900:
					GameObject.Find("wood1").GetComponent<Rigidbody>().useGravity = true;
					GameObject.Find("wood1").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
					break;
				
					case 800:
					GameObject.Find("wood2").GetComponent<Rigidbody>().useGravity = true;
					GameObject.Find("wood2").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;					break;
				case 700:
					doorStrengh--;
					GameObject.Find("wood3").GetComponent<Rigidbody>().useGravity = true;
					GameObject.Find("wood3").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;					break;
				
				case 600:
					doorStrengh--;
					GameObject.Find("wood4").GetComponent<Rigidbody>().useGravity = true;
					GameObject.Find("wood4").GetComponent<Rigidbody>().constraints = RigidbodyConstraints.None;
					
					
					anim.SetBool ("punch", false);
					chase = false;
					break;
			}

			
		}

		if (distance > 6) {
			anim.SetBool("punch",false);
			
		}

		gameTime +=1*Time.deltaTime;
		if ( gameTime >=deathTime )	 {
			Destroy (this.gameObject);
						
		}
		if (hitpoints>0) headshot = false;

		// Stops the agent every frame once hitpoints are negative, even before the death block
		// runs.
		if (hitpoints<0f) {nav.speed = 0;
		nav.acceleration = 30;
		}

		// A headshot pays 100 here and 100 below, 200 in all; a normal death pays 100. Destroy is
		// deferred to the end of the frame, so the lines after it still run.
		if (hitpoints<0f && isAlive && t==1) {
			
			if (headzom.GetComponent<head>().headshot) {
				print("headshot is true");
				GameObject.Find("SpawnObject").GetComponent<spawn>().money+=100;
				Instantiate(spawnobject1, transform.position, transform.rotation);
				Vector3 pos = transform.position;
				// Pushes every rigidbody within 5 units outward with force 250 and an upward
				// modifier of 3.
				Collider[] hitColliders = Physics.OverlapSphere(pos, 5f);
				foreach (Collider hit in hitColliders) {
					
					
					//Only applies to rididbodies in order to push them around
					if (hit.GetComponent<Rigidbody>() !=null) {
						Rigidbody rb = hit.GetComponent<Rigidbody>();
						//Adds the force and the kickback to the throw away objects
						rb.AddExplosionForce(250f, pos, 5, 3f);
					}
				}
				Destroy (gameObject);
				
			}
			
			else {
			//set the isalive to false so the zombie doesn't die repeatedly, play the death animation, 
			anim.SetBool ("dead", true);
			box.enabled = false;
			
			// The body is removed five seconds later by the gameTime check.
			deathTime = gameTime + 5;
			nav.speed = 0;
			nav.acceleration = 20;
			}
		
			GameObject.Find("SpawnObject").GetComponent<spawn>().money+=100;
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
		
		// Holds the agent still each frame while attacking. After 1.25 seconds a live zombie
		// resumes at speed 1.5 and acceleration 2.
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
