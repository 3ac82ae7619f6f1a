/*
 * Sends this agent toward waypoint1 on Start with the Animator's Speed set to 10, and turns the
 * attack animation on when it collides with any named object.
 */
using UnityEngine;

public class death : MonoBehaviour {

    public bool attack;
    public bool follow;

    public float timer;
    public float speed = 1f;

    public GameObject waypoint1;

    private NavMeshAgent nav;    
    private Animator anim;

    void OnCollisionEnter(Collision col)
    {
        if(col.gameObject.name != string.Empty) {
            print("is this working");
            anim.SetBool("attack", true);

        }
    }

	// Use this for initialization
	void Start () {

        nav = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        
        transform.Translate(Vector3.forward * speed * Time.deltaTime);
        anim.SetFloat("Speed", 10);

        // waypoint1 must be assigned, or Start throws; the destination is set only once, so later
        // waypoint moves are ignored.
        nav.SetDestination(waypoint1.transform.position);

    }
	
	// Update is called once per frame
	void Update () {


      


	}
}
