using UnityEngine;

public class doorController : MonoBehaviour {


	public float doorStrength = 1000;

	// Use this for initialization
	void Start () {
	
	}
	
	// Update is called once per frame
	void Update () {
	
	}

	void OnCollisionEnter(Collision col)
	{
		
		// Every collision, from any object, removes 10, so the default 1000 lasts 100 hits.
		doorStrength = doorStrength - 10;
		print ("Detected Collision with" + col.gameObject);
	}
}
