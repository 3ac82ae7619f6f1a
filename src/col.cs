/*
 * Logs collisions: it prints for zombie- or Ball-tagged objects, and again for any object with a
 * non-empty name, so one hit can print twice.
 */
using UnityEngine;

public class col : MonoBehaviour {

     void  OnCollisionEnter( Collision other)
 {
         if (other.gameObject.tag=="zombie")
         {
         print("zombie destroyed");
         }

         if (other.gameObject.tag=="Ball")
         {
         print("ball destroyed");
         }

         if (other.gameObject. name != string.Empty) {
             print("old script working");
         }
 }

void Start () {
	}
	
	// Update is called once per frame
	void Update () {
	}
}
