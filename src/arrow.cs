/*
 * Drives the hero's arrow. On the first mouse-button release it turns on gravity, launches along
 * its local right axis, moves off the bow after 0.1 seconds and is destroyed after 2 seconds.
 * FixedUpdate steers it in flight, and a hit on an orc kills that orc and reports the kill to
 * GameScreen.
 */
using UnityEngine;

public class arrow : MonoBehaviour
{
    Rigidbody rig;
    Transform trans;
    
    Vector3 vel, pos;
    Vector3 tail_offset;

    /// <summary>
    /// Launch counter: 0 means not yet shot, so any later release does nothing.
    /// </summary>
    int x=0;

    void Change_parent()
    {
        this.gameObject.transform.SetParent(GameObject.Find("Canvas/Arrow_mass").transform);
    }
    
    
    // Update is called once per frame
    void Update () 
    {
        if ((Input.GetMouseButtonUp(0))&&(x==0))
        {
            x++;
            Invoke("Change_parent",0.1f);
            rig = this.gameObject.GetComponent<Rigidbody>();

            rig.useGravity = true;
            tail_offset = new Vector3(0,0,-2);
            trans = transform;

            rig.angularDrag = 0.5f;
            rig.AddForce(trans.right * 125,ForceMode.VelocityChange);
            Destroy(this.gameObject, 2f);
        }
        
    }
    void FixedUpdate()
    {
        if (x > 0)
        {
            transform.Rotate(0, 0, -0.01f);
            rig.mass += 0.05f;
            // Worked drag: a local velocity of (125, 0, 0) becomes (-0.0625, 0, 0) once z is
            // cleared, negated and divided by 2000. It is applied as a velocity change at a point
            // 2 units behind the centre along local z.
            pos = trans.position + trans.TransformDirection(tail_offset);
            vel = trans.InverseTransformDirection(rig.velocity);
            vel.z = 0;
            vel = -vel / 2000;
            vel = trans.TransformDirection(vel);
            rig.AddForceAtPosition(vel, pos, ForceMode.VelocityChange);
        }
    }
    private void OnTriggerEnter(Collider collision)
    {
        if (collision.gameObject.tag == "Orc")
        {
            GameObject.Find("Dont_destroy").GetComponent<dont_destroy>().GetComponents<AudioSource>()[6].Play();
            // The orc's collider is turned off at once, so the orc raises no more triggers during
            // the 0.2 seconds before it is destroyed.
            collision.gameObject.GetComponent<BoxCollider>().enabled=false;
            collision.gameObject.GetComponent<Orc>().bow_hand.GetComponent<UnityEngine.UI.Image>().enabled=false;
            collision.gameObject.GetComponent<Orc>().right_hand.GetComponent<UnityEngine.UI.Image>().enabled=false;
            collision.gameObject.GetComponent<Orc>().persona.GetComponent<Animator>().SetBool("dead",true);
            GameObject.Find("Canvas").GetComponent<GameScreen>().kill_orc();
            // Maps 3, 6 and 9 have no ship glow left after GameScreen.loadFon.
            if ((Initializer.choosen_map!=3)&&(Initializer.choosen_map!=6)&&(Initializer.choosen_map!=9))
            {
                GameObject.Find("Canvas").GetComponent<GameScreen>().up_size_bg();
            }
            Destroy(this.gameObject);
            Destroy(collision.gameObject,0.2f);
        }
    }
}
