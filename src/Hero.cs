/*
 * Drives the player's archer. ready_shot raises the bow, shows the crosshair image and a tenth of
 * a second later adds an arrow, and shot lowers everything again and plays the shot sound. While
 * the ready flag is set, FixedUpdate turns the bow point and drawing hand toward the mouse inside
 * a 30-degree cone. dead_elf and resurect hide and restore the hands and toggle the body's death
 * animation. On map 0 the tutorial animation switches between its two steps as the bow is raised
 * and released.
 */
using UnityEngine;
using UnityEngine.UI;

public class Hero : MonoBehaviour
    {
    public GameObject arrow_prefab;
    public GameObject arrow_point;
    public Image bow;
    public GameObject bow_hand;
    public GameObject bow_point;
    public GameObject right_hand;
    public GameObject persona;
    public Image pricel;
    bool ready;
    void Start()
        {
        if (Initializer.choosen_map == 0)
            {
            GetComponent<Animator>().enabled = false;
            }
        }
    public void ready_shot()
        {
        if (Initializer.choosen_map == 0)
            {
            GameObject.Find("Canvas").GetComponent<GameScreen>().tutorial.GetComponent<Animator>().Play("tutorial_2");
            }
        ready = true;
        bow.enabled = true;
        pricel.enabled = true;
        bow_hand.GetComponent<Animator>().SetBool("ready", true);
        right_hand.GetComponent<Animator>().SetBool("ready", true);
        // The arrow is added after a delay, and add_arrow checks ready again, so a shot that comes
        // within 0.1 s adds no arrow and hides the bow instead.
        Invoke("add_arrow", 0.1f);
        }
    public void shot()
        {
        if (Initializer.choosen_map == 0)
            {
            GameObject.Find("Canvas").GetComponent<GameScreen>().tutorial.GetComponent<Animator>().Play("tutorial_1");
            }
        GameObject.Find("Dont_destroy").GetComponent<dont_destroy>().GetComponents<AudioSource>()[5].Play();
        ready = false;
        bow.enabled = false;
        pricel.enabled = false;
        bow_hand.GetComponent<Animator>().SetBool("ready", false);
        right_hand.GetComponent<Animator>().SetBool("ready", false);
        }
    void add_arrow()
        {
        if (ready)
            {
            Instantiate(arrow_prefab, arrow_point.transform);
            }
        else
            {
            bow.enabled = false;
            }
        }
    public void dead_elf()
        {
        bow_hand.GetComponent<Image>().enabled = false;
        right_hand.GetComponent<Image>().enabled = false;
        bow.enabled = false;
        persona.GetComponent<Animator>().SetBool("dead", true);
        }
    public void resurect()
        {
        // The bow image is left hidden here, and only ready_shot shows it again.
        bow_hand.GetComponent<Animator>().SetBool("ready", false);
        right_hand.GetComponent<Animator>().SetBool("ready", false);
        bow_hand.GetComponent<Image>().enabled = true;
        right_hand.GetComponent<Image>().enabled = true;
        persona.GetComponent<Animator>().SetBool("dead", false);
        }
    void FixedUpdate()
        {
        if (ready)
            {
            Vector3 mousePosition = new Vector3(Input.mousePosition.x, Input.mousePosition.y, 100);
            mousePosition = Camera.main.ScreenToWorldPoint(mousePosition);
            // Vector2.Angle is unsigned and measured from straight left, so the sign comes from
            // whether the pointer is above or below. For example, a pointer 20 degrees above the
            // leftward line gives an angle of 20, and bow_point, sitting below it, gets a z
            // rotation of -20.
            var angle = Vector2.Angle(Vector2.left, mousePosition - bow_hand.transform.position);
            if (angle < 30 && angle > -30)
                {
                bow_point.transform.eulerAngles = new Vector3(0, 0, bow_point.transform.position.y < mousePosition.y ? -angle : angle);
                right_hand.transform.eulerAngles = new Vector3(0, 0, right_hand.transform.position.y < mousePosition.y ? -angle : angle);
                }
            }
        }
    }
