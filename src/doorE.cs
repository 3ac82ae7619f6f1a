/*
 * Hits the door with an impulse explosion on every frame while the spawn level is 3, then destroys
 * the door once it has spent more than 5 seconds at that level.
 */
using UnityEngine;

public class doorE : MonoBehaviour {

    private Rigidbody rb;
    private Vector3 explosionPos;


    float timer;

    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // These are fixed world coordinates, not relative to the door.
        explosionPos = new Vector3(4, 9, -14);
    }

    // Update is called once per frame
    void Update()
    {

        if (GameObject.Find("SpawnObject").GetComponent<spawn>().level == 3)
        {
            rb.AddExplosionForce(25, explosionPos, 10.0F, -5.0F, ForceMode.Impulse);
            print("explosion");

            // The timer only advances on frames at level 3.
            timer = timer + Time.deltaTime;

            if ( timer > 5)
            {
                DestroyImmediate(gameObject);
            }

        }
    }
}
