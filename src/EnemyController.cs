/*
 * Moves an enemy with a NavMeshAgent, first toward waypoint1, and feeds its Animator a speed and
 * attack flag every frame. Touching a Waypoint-tagged trigger starts a chase that re-targets the
 * player's position every two seconds. Touching the Player trigger stops the agent and turns it
 * toward the camera every two seconds until the player leaves and the chase resumes.
 */
using UnityEngine;
using UnityEngine.UI;

public class EnemyController : MonoBehaviour
{
    public float enemyspeed;
    public bool attack = false;
    public bool follow = false;
    /// <summary>
    /// Countdown in seconds shared by chasing and attacking, and it carries over between them, so a
    /// switch may act at once if it has already reached zero.
    /// </summary>
    public float timer;
    public GameObject waypoint1;
    public GameObject player;
    public GameObject camera;

    private NavMeshAgent nav;
    private Animator anim;

	// Use this for initialization
	void Start ()
    {
        nav = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        nav.SetDestination(waypoint1.transform.position);
    }
	
	// Update is called once per frame
	void Update ()
    {
        //Setting Parameters
        anim.SetFloat("Speed", enemyspeed);
        // The Speed set above uses last frame's value, e.g. a desired speed of 1.75 on a 3.5 agent
        // gives 0.5.
        anim.SetBool("Attack", attack);

        //Making the Animator speed Blend more accurate
        enemyspeed = nav.desiredVelocity.magnitude / nav.speed;

        //Follow the Player
        if (follow == true)
        {
            if (timer <= 0.00f)
            {
                nav.SetDestination(player.transform.position);
                timer = 2.00f;
            }
            timer -= Time.deltaTime;
        }

        if (attack == true)
        {
            if (timer <= 0.00f)
            {
                transform.LookAt(camera.transform);
                timer = 2.00f;
            }
            timer -= Time.deltaTime;
        }
	}

    //Trigger Events
    private void OnTriggerEnter(Collider other)
    {
        //When Waypoint Spotted
        if (other.gameObject.CompareTag("Waypoint"))
        {
            follow = true;
            // Hiding the waypoint keeps it from firing this trigger again.
            other.gameObject.SetActive(false);
        }

        //When Player Spotted
        if (other.gameObject.CompareTag("Player"))
        {
            nav.Stop();
            follow = false;
            attack = true;
            transform.LookAt(camera.transform);
        }
    }

    //Another Trigger Event
    private void OnTriggerExit(Collider other)
    {
        //When Player Leaves
        if (other.gameObject.CompareTag("Player"))
        {
            follow = true;
            nav.Resume();
            attack = false;
        }
    }
}
