/*
 * Being hit sets the spawn component's level to 1, then destroys menu1 and this object.
 */
using UnityEngine;
using UnityEngine.UI;

public class Start1 : MonoBehaviour {
    void Damage(float damage) {
        GameObject.Find("SpawnObject").GetComponent<spawn>().level = 1;
        Destroy(GameObject.Find("menu1"));
        Destroy(this.gameObject);
    }
    // Use this for initialization
    void Start() {
    }
    void Update() { }
}
