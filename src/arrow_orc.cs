/*
 * Drives an orc's arrow. Whenever x is 0, Update launches it harder than the hero's arrow, tells
 * its owning orc, if any, to play the shot, and destroys the arrow after 2 seconds. Off map 0,
 * Start schedules timer to reset x after 2 or 3 seconds. Hitting the hero pins the arrow to the
 * hero's bow point and takes one life; at zero lives it plays the hero's death and calls
 * GameScreen.kill_elf.
 */
using UnityEngine;

public class arrow_orc : MonoBehaviour
{
    Rigidbody rig;
    Transform trans;
    
    Vector3 vel, pos;
    Vector3 tail_offset;
    Orc owner;

    /// <summary>
    /// Launch state: 0 requests a launch, which Update performs once before moving x past 0.
    /// </summary>
    public int x=0;

    void Change_parent()
    {
        this.gameObject.transform.SetParent(GameObject.Find("Canvas/Arrow_mass").transform);
    }
    void Awake()
    {
        // The orc that nocks this arrow holds it when it is created.
        owner = GetComponentInParent<Orc>();
    }
    void Start()
    {
        if (Initializer.choosen_map!=0)
        {
            // Integer Random.Range excludes 4, so the delay is 2 or 3 seconds.
            Invoke("timer", (float) Random.Range(2,4));
        }
    }
    void timer()
    {
        x=0;
    }
    
    
    // Update is called once per frame
    void Update () 
    {
        if (x==0)
        {
            x++;
            Invoke("Change_parent",0.1f);
            // The shooting animation goes to the orc that nocked this arrow.
            if (owner!=null)
            {
            owner.orc_shoot();
            }
            rig = this.gameObject.GetComponent<Rigidbody>();

            rig.useGravity = true;
            tail_offset = new Vector3(0,0,-2);
            trans = transform;

            rig.angularDrag = 0.5f;
            rig.AddForce(trans.right * 150,ForceMode.VelocityChange);
            Destroy(this.gameObject, 2f);
        }
        
    }
    void FixedUpdate()
    {
        if (x > 0)
        {
            transform.Rotate(0, 0, -0.01f);
            // Uses the same flight steering as arrow.FixedUpdate.
            rig.mass += 0.05f;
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
        if (collision.gameObject.tag == "Hero")
        {
            // Turning kinematic and reparenting under bow_point keeps the arrow stuck to the hero,
            // and disabling the collider stops repeat hits.
            this.gameObject.GetComponent<Rigidbody>().isKinematic=true;
            this.gameObject.transform.SetParent(GameObject.Find("Canvas/Hero_" + Initializer.choosen_hero + "/bow_point").transform);
            this.gameObject.GetComponent<BoxCollider>().enabled=false;
            GameObject.Find("Dont_destroy").GetComponent<dont_destroy>().GetComponents<AudioSource>()[6].Play();
            GameObject.Find("Canvas").GetComponent<GameScreen>().lifes--;
            // Death runs when this hit takes lives to exactly 0.
            if (GameObject.Find("Canvas").GetComponent<GameScreen>().lifes == 0)
            {
                collision.gameObject.GetComponent<Hero>().bow_hand.GetComponent<UnityEngine.UI.Image>().enabled=false;
                collision.gameObject.GetComponent<Hero>().right_hand.GetComponent<UnityEngine.UI.Image>().enabled=false;
                collision.gameObject.GetComponent<Hero>().persona.GetComponent<Animator>().SetBool("dead",true);
                GameObject.Find("Canvas").GetComponent<GameScreen>().kill_elf();
            }
            Destroy(this.gameObject,1);
        }
        
    }
}
