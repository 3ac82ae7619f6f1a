using UnityEngine;

public class ForceAtStart : MonoBehaviour
{
    public float strength = 500.00f;

    private Rigidbody rigid;
    private int count = 0;

	// Use this for initialization
	void Start ()
    {
        rigid = GetComponent<Rigidbody>();
        rigid.AddForce(-transform.forward * strength);
    }
	
	// Update is called once per frame
	void Update ()
    {
        //Destroying Hitscan Spam
        count++;

        // This counts frames, not seconds, so lifetime follows frame rate: 300 frames is five
        // seconds at 60 fps.
        if(count >= 300)
        {
            Destroy(gameObject);
            print("balls destroyed");
        }
	}

    //Damaging what the ball hits, upwards from the object hit, so a head gets it before its zombie
    private void OnCollisionEnter(Collision col)
    {
        col.gameObject.transform.SendMessageUpwards("Damage", 20f, SendMessageOptions.DontRequireReceiver);
    }
}
