/*
 * Runs a level. Start picks the background set for the chosen map, keeps the tutorial only on map
 * 0 and sets the kill target, and Update redraws lives, target and coins every frame. Hero arrows
 * report kills through kill_orc, which counts the target down, schedules new orcs, and at zero
 * pauses time, shows the win screen and pays coins. Orc arrows call kill_elf when lives reach
 * zero, which opens the GameOver screen with the score. Other scripts write lifes and
 * mission_target directly.
 */
using UnityEngine;
using UnityEngine.UI;

public class GameScreen : MonoBehaviour
{
    AudioSource[] sound;
    /// <summary>
    /// False while playing; play_pause flips it and pauses or resumes time together with the pause
    /// panel and the button sprite.
    /// </summary>
    bool Play_pause;

    public Image BG;
    public Image Ship;
    public GameObject fon_ship;
    public Image[] fon_objects;
    public GameObject Prefab_GameOver;
    public GameObject Prefab_Win;
    public GameObject Prefab_Orc;
    public GameObject Prefab_StarLine;

    public GameObject Tutorial;
    public GameObject tutorial;

    public Image btn_PlayPause;
    public GameObject Pause;

    public Text txt_lives;
    public Text txt_mission;
    public Text txt_coins;

    public int lifes;
    /// <summary>
    /// Scale added to the ship glow per kill, so reaching the full target adds 0.5 in total.
    /// </summary>
    private float add_size;
    /// <summary>
    /// Counts down to 0 as orcs die; it holds the kills still needed, not the kills made.
    /// </summary>
    public int mission_target;
    public static int mission_finished;

    private void LateUpdate()
    {
        // Escape leaves the level for the map screen and clears firstGameOver, so the next level
        // opens on the start screen.
        if (Input.GetKeyDown(KeyCode.Escape))
        {
            Initializer.firstGameOver = false;
            GameObject.Find("Dont_destroy").GetComponent<ADS>().ShowBack("MapScreen");
        }
    }

    public void buy_coins()
    {
        sound[0].Play();
        Instantiate(GameObject.Find("Dont_destroy").GetComponent<dont_destroy>().Prefab_ADV, GameObject.Find("Canvas").transform);
        GameObject.Find("Text_adv").GetComponent<Text>().text = Localizator.GetTextValue("ads_text");
        // Time stays paused until the ad window closes; its decline path resumes time only when no
        // GameOver screen exists.
        Time.timeScale = 0f;
    }
    public void play_pause()
    {
        sound[0].Play();
        if (Play_pause == false)
        {
            Play_pause = !Play_pause;
            Time.timeScale = 0;
            btn_PlayPause.sprite = Resources.Load<Sprite>("gameScreen/pause");
            Pause.SetActive(true);
        }
        else if (Play_pause == true)
        {
            Play_pause = !Play_pause;
            Time.timeScale = 1;
            btn_PlayPause.sprite = Resources.Load<Sprite>("gameScreen/play");
            Pause.SetActive(false);
        }
    }
    public void addLives()
    {
        sound[0].Play();
        Time.timeScale = 0f;
        // add_live sends Buy_window.buy_yes to its final branch, which adds a life and resumes
        // time.
        Initializer.need_object = "add_live";
        Initializer.need_coins = 5;
        Instantiate(GameObject.Find("Dont_destroy").GetComponent<dont_destroy>().Prefab_Buy, GameObject.Find("Canvas").transform);
        GameObject.Find("txt_buy").GetComponent<UnityEngine.UI.Text>().text = Localizator.GetTextValue("buy_text_live") + Initializer.need_coins + Localizator.GetTextValue("buy_text");
    }
    // Use this for initialization
    void Start ()
    {
        sound = GameObject.Find("Dont_destroy").GetComponents<AudioSource>();
        GameObject.Find("Dont_destroy").GetComponent<ADS>().ShowBanner();
        loadFon();
        // Outside map 0 the tutorial is removed. On map 0 it is moved under the chosen hero inside
        // the GameOver screen, which must already exist when this runs.
        if (Initializer.choosen_map != 0)
        {
            Destroy(Tutorial);
        }
        else
        {
            Tutorial.transform.SetParent(GameObject.Find("GameOver(Clone)").GetComponent<GameOver>().Heroys[Initializer.choosen_hero - 1].transform);
        }

        // The target is ten kills per map number, with 3 on map 0; map 4, for example, needs 40.
        mission_target = Initializer.choosen_map * 10;
        if (mission_target == 0)
        {
            mission_target = 3;
        }
        // Example: map 2 gives a target of 20 and an add_size of 0.025, so the glow grows from its
        // 0.5 start to 1.0 over the level.
        add_size = 0.5f/mission_target;
    }
    
    void Update()
    {
        txt_lives.text= lifes.ToString();
        txt_mission.text = mission_target.ToString();
        txt_coins.text = Initializer.coins.ToString();

        // star_cnt defaults to 1, so the first frame spawns a star line. FonMoving sets it back to
        // 1 once that line crosses x 0, which spawns the next one.
        if (PlayerPrefs.GetInt("star_cnt",1)==1)
        {
            Instantiate(Prefab_StarLine,GameObject.Find("BG/stars").transform);
            PlayerPrefs.SetInt("star_cnt",2);
        }
    }

    public void kill_orc()
    {
        mission_target--;
        // Integer Random.Range excludes 200, so each replacement orc arrives after 0.50 to 1.99
        // seconds.
        Invoke("add_orc",(float)Random.Range(50,200)/100);
        // On the even maps 2 to 8, an extra orc is scheduled when no Orc-tagged object remains.
        if (Initializer.choosen_map == 2|| Initializer.choosen_map == 4|| Initializer.choosen_map == 6|| Initializer.choosen_map == 8)
        {
            if (GameObject.FindGameObjectsWithTag("Orc").Length < 1)
            {
                Invoke("add_orc", (float)Random.Range(50, 200) / 100);
            }
        }
        // Only an exact 0 ends the level. add_orc checks the same count, so orcs already scheduled
        // are not spawned after the win.
        if (mission_target == 0)
        {
            if (Initializer.music_on == true)
            {
                sound[4].Stop();
            }
            Time.timeScale = 0;
            Instantiate(Prefab_Win,GameObject.Find("Canvas").transform);
            
            GameObject.Find("text_ok").GetComponent<Text>().text = Localizator.GetTextValue("win");
            // The unlock record only moves forward, so replaying an earlier map never lowers it.
            if (PlayerPrefs.GetInt("map_unlocked", 0) < Initializer.choosen_map+1)
            {
                PlayerPrefs.SetInt("map_unlocked", Initializer.choosen_map+1);
            }
            // The reward is five coins per map number, so map 6 pays 30 and map 0 pays nothing.
            Initializer.coins += 5*Initializer.choosen_map;
            PlayerPrefs.SetInt("coins", Initializer.coins);
            // Winning the tutorial map ends the tutorial, after which interstitials may show.
            if (Initializer.choosen_map == 0)
            {
                Initializer.tutorial = true;
                PlayerPrefs.SetString("tutorial", Initializer.tutorial.ToString());
            }
        }
    }

    public void kill_elf()
    {
        if (Initializer.music_on == true)
        {
            sound[3].Play();
            sound[4].Stop();
        }

        // Every Arrow-tagged object is destroyed before the GameOver screen is created.
        GameObject[] arrows = GameObject.FindGameObjectsWithTag("Arrow");
        foreach (GameObject a in arrows)
        {
            Destroy(a);
        }
        GameObject.Find("Hero_" + Initializer.choosen_hero).GetComponent<Hero>().dead_elf();
        Instantiate(Prefab_GameOver, GameObject.Find("Canvas/GO").transform);
        // The score is kills made: the level's target (3 on the tutorial map) minus the target remaining.
        int level_target = (Initializer.choosen_map == 0) ? 3 : Initializer.choosen_map * 10;
        GameObject.Find("txtResult").GetComponent<Text>().text = Localizator.GetTextValue("score_final") + (level_target-mission_target);
        mission_finished = (level_target - mission_target);
    }

    public void add_orc()
    {
        if (mission_target > 0)
        {
            Instantiate(Prefab_Orc, GameObject.Find("Canvas/Orcs").transform);
        }
    }

    void loadFon()
    {
        Debug.Log(Initializer.choosen_map);
        // Maps fall into three sets: below 4, from 4 to 6, and 7 and above. The last map of each
        // set (3, 6 and 9) uses the _2 background and loses the ship glow, the star line and the
        // floating objects; the other maps keep them.
        if (Initializer.choosen_map < 4)
        {
            if (Initializer.choosen_map < 3)
                BG.sprite = Resources.Load<Sprite>("BG/fon_1");
            else BG.sprite = Resources.Load<Sprite>("BG/fon_1_2");
            if (Initializer.choosen_map < 3)
            {
                Ship.sprite = Resources.Load<Sprite>("BG/castle1");
                fon_ship.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("BG/illumination1");
                // The glow starts at 0.5 on map 2 and at 0.1 on maps 0 and 1, and up_size_bg grows
                // it from there.
                fon_ship.GetComponent<RectTransform>().localScale = (Initializer.choosen_map==2)?new Vector2(0.5f, 0.5f):new Vector2(0.1f, 0.1f);
                for (int i = 0; i < fon_objects.Length; i++)
                {
                    fon_objects[i].sprite = Resources.Load<Sprite>("BG/asteroid1_" + (i+1));
                }
            }
            else
            {
                Destroy(fon_ship);
                Destroy(GameObject.Find("StarLine"));
                for (int i = 0; i < fon_objects.Length; i++)
                {
                    Destroy(fon_objects[i].gameObject);
                }
            }
        }
        else if (Initializer.choosen_map >= 7)
        {
            if (Initializer.choosen_map < 9)
                BG.sprite = Resources.Load<Sprite>("BG/fon_3");
            else BG.sprite = Resources.Load<Sprite>("BG/fon_3_2");
            if (Initializer.choosen_map != 9)
            {
                Ship.sprite = Resources.Load<Sprite>("BG/castle3");
                fon_ship.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("BG/illumination3");
                fon_ship.GetComponent<RectTransform>().localScale = (Initializer.choosen_map == 7)? new Vector2(0.1f, 0.1f) : new Vector2(0.5f, 0.5f);
                for (int i = 0; i < fon_objects.Length; i++)
                {
                    fon_objects[i].sprite = Resources.Load<Sprite>("BG/asteroid3_" + (i + 1));
                }
            }
            else
            {
                Destroy(fon_ship);
                Destroy(GameObject.Find("StarLine"));
                for (int i = 0; i < fon_objects.Length; i++)
                {
                    Destroy(fon_objects[i].gameObject);
                }
            }
        }
        else
        if ((Initializer.choosen_map > 3) || (Initializer.choosen_map <= 6))
        {
            BG.sprite = (Initializer.choosen_map < 6) ? Resources.Load<Sprite>("BG/fon_2") : Resources.Load<Sprite>("BG/fon_2_2");
            if (Initializer.choosen_map != 6)
            {
                Ship.sprite = Resources.Load<Sprite>("BG/castle2");
                fon_ship.GetComponent<UnityEngine.UI.Image>().sprite = Resources.Load<Sprite>("BG/illumination2");
                fon_ship.GetComponent<RectTransform>().localScale = (Initializer.choosen_map == 4)? new Vector2(0.1f, 0.1f) : new Vector2(0.5f, 0.5f);
                for (int i = 0; i < fon_objects.Length; i++)
                {
                    fon_objects[i].sprite = Resources.Load<Sprite>("BG/asteroid2_" + (i + 1));
                }
            }
            else
            {
                Destroy(fon_ship);
                Destroy(GameObject.Find("StarLine"));
                for (int i = 0; i < fon_objects.Length; i++)
                {
                    Destroy(fon_objects[i].gameObject);
                }
            }
        }
    }

    public void up_size_bg()
    {
        // Map 0 never grows the glow. arrow.OnTriggerEnter also skips maps 3, 6 and 9, whose glow
        // loadFon destroyed.
        if (Initializer.choosen_map != 0)
        {
            RectTransform r = fon_ship.GetComponent<RectTransform>();
            r.localScale += new Vector3(add_size,add_size,0);
        }
    }
}
