using UnityEngine;

public class door : MonoBehaviour {


    private Animator anim;	
	// Use this for initialization
	void Start () {
        
        anim = GetComponent<Animator>();
	}
	
	// Update is called once per frame
	void Update () {

        // The flag is only ever set true, so the door stays open after level 3 passes.
        if (GameObject.Find("SpawnObject").GetComponent<spawn>().level == 3)
        {
            anim.SetBool("door", true);
        }
	}
}
