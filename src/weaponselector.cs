using UnityEngine;

public class weaponselector : MonoBehaviour {

	public int currentWeapon = 0;

	// Update is called once per frame
	void Update () {
		// The children are the weapon slots, in order: only slot currentWeapon is shown.
		int slot = 0;
		foreach (Transform weapon in transform) {
			weapon.gameObject.SetActive(slot == currentWeapon);
			slot++;
		}
	}
}
