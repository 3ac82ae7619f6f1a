/*
 * Hits the door's Rigidbody with an impulse explosion on every frame while the spawn level is 5.
 */
using UnityEngine;

public class door2E : MonoBehaviour
{

    private Rigidbody rb;

    private Vector3 explosionPos;


    // Use this for initialization
    void Start()
    {
        rb = GetComponent<Rigidbody>();
        // The blast point lies 3 units toward -x and 2 units up from the door's starting position,
        // and stays fixed after Start.
        explosionPos = new Vector3(transform.position.x - 3, transform.position.y + 2, transform.position.z);
    }

    // Update is called once per frame
    void Update()
    {

        if (GameObject.Find("SpawnObject").GetComponent<spawn>().level == 5)
        {
            // This is force 30, radius 10 and upwards modifier -5, applied again on each frame at
            // level 5.
            rb.AddExplosionForce(30, explosionPos, 10.0F, -5.0F, ForceMode.Impulse);
            print("explosion");
        }
    }
}
