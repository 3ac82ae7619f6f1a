/*
 * Drives a boss enemy that walks to the object named "weaponroot", attacks the player while close
 * to it, and dies once its hitpoints fall below zero. Start reads the starting hitpoints from the
 * spawn component on "SpawnObject", sets the agent's destination once and caches the player. Each
 * frame, Update handles the attack cooldown and the death sequence. Damage only lowers hitpoints;
 * Update notices the drop on the next frame.
 */
using UnityEngine;
using UnityEngine.UI;


public class bosscript : MonoBehaviour {

    private NavMeshAgent nav;
    private Animator anim;
    private Collider box;
    private bool isAlive = true;

    public float hitpoints;
    float oldhitpoints;

    /// <summary>
    /// Attack cooldown in seconds, advanced while the boss is within range.
    /// </summary>
    float timer;
    /// <summary>
    /// Seconds elapsed since the death sequence began.
    /// </summary>
    float timer2;

    GameObject player;

    /// <summary>
    /// One-shot flag: 1 before the death step has run, 2 after, so the reward and death animation
    /// happen once.
    /// </summary>
    int t;


    void Damage(float damage)
    {
        hitpoints -= damage;
    }

    // Use this for initialization
    void Start() {
        t = 1;
        timer = 0;
        nav = GetComponent<NavMeshAgent>();
        anim = GetComponent<Animator>();
        box = GetComponent<Collider>();
        // Start needs "SpawnObject", "weaponroot" and a Player-tagged object in the scene, or
        // these lookups throw.
        hitpoints = GameObject.Find("SpawnObject").GetComponent<spawn>().bosshitpoints;

        oldhitpoints = hitpoints;
        // The destination is set only here, so the boss heads to where weaponroot was at Start.
        nav.SetDestination(GameObject.Find("weaponroot").transform.position);


        player = GameObject.FindGameObjectWithTag ("Player");

    }

    // Update is called once per frame
    void Update() {

        if (GameObject.Find("nuk") != null)
        {
            if (GameObject.Find("nuk").GetComponent<nuke>().nuke1)
            {
                // Forcing -1 passes the below-zero check further down, so death begins this same
                // frame.
                hitpoints = -1;
            }
        }

        float dist = Vector3.Distance(GameObject.Find("weaponroot").transform.position, transform.position);

        dist = Mathf.Abs(dist);

        if (dist < 8.5f){
            if (isAlive=true)
            {
                timer = timer + 1 * Time.deltaTime;

                // The first hit lands after 1 second in range; resetting to -1.9 makes each later
                // hit wait 2.9 seconds.
                if (timer > 1)
                {
                    // Calls Damage with 700 on the player and its parents; DontRequireReceiver
                    // suppresses the error if none has it.
                    player.transform.SendMessageUpwards("Damage", 700f, SendMessageOptions.DontRequireReceiver);
                
                    timer = -1.9f;
                }

                anim.SetBool("attack", true);

                // Zero speed holds the boss in place while it attacks.
                nav.speed = 0;
                nav.acceleration = 30;
            }          
        }

        if (hitpoints < 0)
        {
            if (isAlive=true)
            {
                print("timer 2 " + timer2);

                
                timer2 = timer2 + Time.deltaTime;


                // Pays the 1000 money reward and starts the dead animation only on the first dying
                // frame.
                if (t == 1)
                {
                    anim.SetBool("dead", true);
                    // Disabling the collider stops the dying boss from taking further collisions.
                    box.enabled = false;

                    nav.speed = 0;
                    nav.acceleration = 20;

                    GameObject.Find("SpawnObject").GetComponent<spawn>().money = GameObject.Find("SpawnObject").GetComponent<spawn>().money + 1000;
                    t = 2;
                }

                // After 3 seconds of dying, for example about 180 frames at 60 fps, the boss is
                // removed.
                if (timer2 > 3)
                {
            
                    DestroyImmediate(gameObject);
                    print(timer2);
                    isAlive = false;
                }

            }



        }
    }
}
