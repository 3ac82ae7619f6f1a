/*
 * Acts as a shootable purchase point: a Damage message switches the player to weapon 5 for 2000
 * money through the spawn and weaponselector components.
 */
using UnityEngine;

public class SMG : MonoBehaviour {
    public GameObject pistol;
    public GameObject smg1;
    public float hitpoints = 100.0f;
    void Start() {

    }
    void Damage(float damage) {
        // A hit with enough money buys it, unless weapon 5 is already selected.
        if (GameObject.Find("SpawnObject").GetComponent<spawn>().money > 1999 && GameObject.Find("playerController").GetComponent<weaponselector>().currentWeapon != 5) {
            GameObject.Find("playerController").GetComponent<weaponselector>().currentWeapon = 5;
            GameObject.Find("SpawnObject").GetComponent<spawn>().money = GameObject.Find("SpawnObject").GetComponent<spawn>().money - 2000;
        }
        // Hitpoints drop on every hit, whether or not a purchase happened.
        hitpoints = hitpoints - damage;
    }
    void Update() {
    }
}
