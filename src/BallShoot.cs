/*
 * Spawns copies of the assigned Rigidbody at this object's position and rotation, either on left
 * mouse release or through ShootBall, which also plays the attached AudioSource.
 */
using UnityEngine;

public class BallShoot : MonoBehaviour
{
    public Rigidbody rigid;
    AudioSource audio;
    public float count;
    bool semi = true;

    // Start is called before the first frame update
    void Start()
    {
        audio = GetComponent<AudioSource>();
    }

    // Update is called once per frame
    void Update()
    {
        // True only on the frame the button is released, so holding it down spawns one clone.
        if(Input.GetMouseButtonUp(0) && semi){
            print("SHOOT");
            Rigidbody clone = Instantiate(rigid, transform.position, transform.rotation);
        }
    }

    public void ShootBall(){
        Rigidbody clone = Instantiate(rigid, transform.position, transform.rotation);
        audio.Play();
    }

    private void shootclick(){
        if(Input.GetMouseButton(0)){
            Rigidbody clone = Instantiate(rigid, transform.position, transform.rotation);
        }
    }
}
