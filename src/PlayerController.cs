/*
 * Each physics step sets the Rigidbody velocity from the horizontal and vertical input axes,
 * scaled by speed.
 */
using UnityEngine;

public class PlayerController : MonoBehaviour {

	public float speed;
	void FixedUpdate(){
		float moveHorizontal = Input.GetAxis ("Horizontal");
		float moveVertical = Input.GetAxis ("Vertical");

		Vector3 movement = new Vector3 (moveHorizontal, 0, moveVertical);
		GetComponent<Rigidbody>().velocity = movement * speed;
	}
}
