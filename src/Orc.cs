/*
 * Animates an enemy archer. It starts at a random spot with an arrow ready, sweeps both hands
 * between -25 and 25 degrees, and after each orc_shoot gets ready again one second later through
 * orc_ready.
 */
using UnityEngine;
using UnityEngine.UI;

public class Orc : MonoBehaviour
    {
    public GameObject bow_hand;
    public GameObject right_hand;
    public GameObject persona;
    public GameObject arrow_prefab;
    public GameObject arrow_point;
    int angle = 0;
    bool angle_up;
    public bool orc_shot;
    void Start()
        {
        // The local position is drawn from x 150 to 500 and y -200 to 100 within the parent.
        transform.localPosition = new Vector2(Random.Range(150f, 500f), Random.Range(-200f, 100f));
        Instantiate(arrow_prefab, arrow_point.transform);
        }
    public void orc_ready()
        {
        Instantiate(arrow_prefab, arrow_point.transform);
        bow_hand.GetComponent<Animator>().SetBool("ready", true);
        right_hand.GetComponent<Animator>().SetBool("ready", true);
        }
    public void orc_shoot()
        {
        GameObject.Find("Dont_destroy").GetComponent<dont_destroy>().GetComponents<AudioSource>()[5].Play();
        bow_hand.GetComponent<Animator>().SetBool("ready", false);
        right_hand.GetComponent<Animator>().SetBool("ready", false);
        Invoke("orc_ready", 1f);
        }
    private void Update()
        {
        // The sweep moves one degree per frame and stops whenever timeScale is not exactly 1, such
        // as 0 while paused. At 25 it turns downward and at -25 upward.
        if (Time.timeScale == 1)
            {
            if (angle >= 25) angle_up = false;
            else if (angle <= -25) angle_up = true;
            if (angle > -25 && !angle_up) angle--;
            else if (angle < 25 && angle_up) angle++;
            bow_hand.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, angle);
            right_hand.GetComponent<RectTransform>().localRotation = Quaternion.Euler(0, 0, angle);
            }
        }
    }
