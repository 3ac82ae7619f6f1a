using UnityEngine;
using UnityEngine.Events;
using UnityEngine.UI;

public class akimbo : MonoBehaviour {
 
	
	/// <summary>
	/// Any Damage message, whatever the amount, sets weapon slot 8.
	/// </summary>
	private void Damage(float damage)
    {	
		
		GameObject.Find("playerController").GetComponent<weaponselector>().currentWeapon = 8;
	}
	

	// Use this for initialization
	void Start () {
		
	}
	
	// Update is called once per frame
	void Update () {	

	}
}
