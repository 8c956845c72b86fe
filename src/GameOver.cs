/*
 * Serves as both the pre-game start screen and the game-over screen, chosen by
 * Initializer.firstGameOver. When that flag is false it hides the result, share and resurrect
 * controls and shows the chosen hero with its bow and arrow sprites. Start schedules pause after
 * 0.5 seconds, which stops game time. Resurrecting goes through the Buy window, which calls
 * post_continueGame on success. start_restart either starts the first game or resets lives and
 * target for a new round, and both paths resume time and destroy this screen.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameOver : MonoBehaviour
{
    AudioSource[] sound;
    public GameObject[] Heroys; 
    public Sprite[] Bows;
    public Sprite[] Arrows;

    public Text Result;
    public Image Share;
    public Image Resurect;
    public Image Re_Start;

    public Text start_txt;
    

    GameObject actual_Hero;
    public GameObject Arrow;
    GameObject Bow;

    // Use this for initialization
    void Start ()
    {
        if (Initializer.firstGameOver == false)
        {
            Result.enabled = false;
            Share.enabled = false;
            Resurect.enabled = false;
            start_txt.enabled = true;
            LoadCustomize();
        }
        else
        {
            Re_Start.sprite = Resources.Load<Sprite>("gameScreen/return");
        }

        Invoke("pause", 0.5f);
        sound = GameObject.Find("Dont_destroy").GetComponents<AudioSource>();
    }

    void LoadCustomize()
    {

        // choosen_hero is a 1-based index into Heroys, while choosen_bow and choosen_arrow index
        // their sprite arrays from 0.
        actual_Hero = Heroys[Initializer.choosen_hero - 1];
        actual_Hero.SetActive(true);
        Bow = GameObject.Find("Hero_" + Initializer.choosen_hero + "/bow_point/bow");
        Bow.GetComponent<UnityEngine.UI.Image>().sprite = Bows[Initializer.choosen_bow];
        Arrow.GetComponent<UnityEngine.UI.Image>().sprite = Arrows[Initializer.choosen_arrow];
    }

    void pause()
    {
        Time.timeScale = 0;
    }

    public void continueGame()
    {
        // The price and kind are left in the Initializer statics for Buy_window.buy_yes to read.
        Initializer.need_coins = 10;
        Initializer.need_object = "resurect";
        Instantiate(GameObject.Find("Dont_destroy").GetComponent<dont_destroy>().Prefab_Buy, GameObject.Find("Canvas").transform);
        GameObject.Find("txt_buy").GetComponent<UnityEngine.UI.Text>().text = Localizator.GetTextValue("buy_text_resurect") + Initializer.need_coins + Localizator.GetTextValue("buy_text");
    }
    public void post_continueGame()
    {
        if (Initializer.music_on == true)
        {
            sound[3].Stop();
            sound[4].Play();
        }
        GameObject.Find("Canvas").GetComponent<GameScreen>().lifes = 1;
        GameObject.Find("Hero_" + Initializer.choosen_hero).GetComponent<Hero>().resurect();
        Time.timeScale = 1;
        Destroy(this.gameObject);
    }

    public void start_restart()
    {
        if (Initializer.music_on == true)
        {
            sound[3].Stop();
            sound[4].Play();
        }
        // The first press only leaves the start screen and sets the flag, so the next GameOver
        // instance keeps its result, share and resurrect controls.
        if (Initializer.firstGameOver == false)
        {
            Time.timeScale = 1;
            Initializer.firstGameOver = true;
            Destroy(this.gameObject);
        }
        else
        {
            GameObject.Find("Canvas").GetComponent<GameScreen>().lifes = 2;
            // Repeats GameScreen.Start's target rule: ten kills per map number, or 3 on map 0.
            GameObject.Find("Canvas").GetComponent<GameScreen>().mission_target = Initializer.choosen_map * 10;
            if (GameObject.Find("Canvas").GetComponent<GameScreen>().mission_target == 0)
            {
                GameObject.Find("Canvas").GetComponent<GameScreen>().mission_target = 3;
            }

            GameObject.Find("Hero_" + Initializer.choosen_hero).GetComponent<Hero>().resurect();
            Time.timeScale = 1;
            Destroy(this.gameObject);
        }
    }
    public void share()
    {
        sound[0].Play();
        GameObject.Find("Dont_destroy").GetComponent<ADS>().ShowBack("Share_Screen");
    }
    public void onBack()
    {
        sound[0].Play();
        // Clearing the flag makes the next game open on the start screen again.
        Initializer.firstGameOver = false;
        GameObject.Find("Dont_destroy").GetComponent<ADS>().ShowBack("MapScreen");
    }

    private bool scaleRes;
    void Update()
    {
        // Pulses the resurrect button between scale 1 and 1.2 in steps of 0.005, which is 40
        // frames each way. scaleRes flips the direction at each bound, and the pulse goes on while
        // time is paused because Update still runs at timeScale 0.
        if (Resurect.transform.localScale.x >= 1.2f)
        {
            scaleRes = true;
        }
        else if (Resurect.transform.localScale.x <= 1f)
        {
            scaleRes = false;
        }


        if ((Resurect.transform.localScale.x < 1.2f) && (!scaleRes))
        {
            Resurect.transform.localScale += new Vector3(0.005f, 0.005f, 0);
        }
        else if ((Resurect.transform.localScale.x > 1f) && (scaleRes))
        {
            Resurect.transform.localScale -= new Vector3(0.005f, 0.005f, 0);
        }
    }
}
