/*
 * Runs the level-select screen. Start resets time, syncs the music button and track, removes
 * tutorial overlays that no longer apply, and marks unlocked levels from the saved map_unlocked
 * count. choose_map either highlights an unlocked level and places the start button on it, or
 * shows a locked-level notice. Shop, back and coin actions go through the persistent Dont_destroy
 * object's ADS component and prefabs. Progress is kept in the PlayerPrefs keys map_unlocked,
 * tut_shop, rate_on and star_cnt.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Firebase.Analytics;

public class MapScreen : MonoBehaviour
    {
    public Image[] lvl;
    [Header("Sound")]
    public Image btnSound;
    public Sprite music_on;
    public Sprite music_off;
    public GameObject Next;
    public GameObject tutorial;
    public GameObject tutorial_2;
    public GameObject Prefab_ForRate;
    public GameObject Prefab_StarLine;
    public GameObject Prefab_Quest;
    public Text txt_coins;
    int map_unlocked;
    GameObject prefab;
    AudioSource[] sound;
    private void Start()
        {
        Time.timeScale = 1;
        if (!Initializer.music_on)
            btnSound.GetComponent<Image>().sprite = music_off;
        // The order of the AudioSource array matters: index 0 is the click sound used by every
        // button here, and when music is on, index 3 is started and index 4 is stopped.
        sound = GameObject.Find("Dont_destroy").GetComponents<AudioSource>();
        GameObject.Find("Dont_destroy").GetComponent<ADS>().HideBanner();
        if (Initializer.music_on && !sound[3].isPlaying)
            {
            sound[3].Play();
            sound[4].Stop();
            }
        if (PlayerPrefs.GetInt("map_unlocked", 0) > 0)
            {
            Destroy(tutorial);
            }
        // The shop tutorial stays only while tut_shop is unset and at least two maps are unlocked;
        // go_shop sets tut_shop to end it.
        if (PlayerPrefs.GetInt("tut_shop", 0) == 1 || PlayerPrefs.GetInt("map_unlocked", 0) < 2)
            {
            Destroy(tutorial_2);
            }
        unlock();
        }
    public void click_Music()
        {
        sound[0].Play();
        if (Initializer.music_on)
            {
            btnSound.GetComponent<Image>().sprite = music_off;
            Initializer.music_on = false;
            sound[3].enabled=false;
            }
        else
            {
            btnSound.GetComponent<Image>().sprite = music_on;
            Initializer.music_on = true;
            sound[3].enabled = true;
            }
        }
    public void buy_coins()
        {
        sound[0].Play();
        prefab = GameObject.Find("Dont_destroy").GetComponent<dont_destroy>().Prefab_ADV;
        prefab = Instantiate(prefab, GameObject.Find("Canvas").transform);
        GameObject.Find("Text_adv").GetComponent<Text>().text = Localizator.GetTextValue("ads_text");
        }
    private void unlock()
        {
        map_unlocked = PlayerPrefs.GetInt("map_unlocked", 0);
        // Level i is marked for each i from 1 to map_unlocked, so lvl needs at least map_unlocked
        // + 1 entries. For example, map_unlocked 2 updates lvl[1], lvl[2], fon_1 and fon_2 and
        // leaves lvl[0] as it is.
        for(int i =1; i <= map_unlocked; i++)
            {
            lvl[i].sprite = Resources.Load<Sprite>("selectedScreen/object"+i+"_2");
            GameObject.Find("fon_"+i).GetComponent<Image>().enabled=true;
            }
        Initializer.firstGameOver = false;
        // The rating window appears only while rate_on is unset or 1 and the last chosen map is 1,
        // 4, 7 and so on. Rate_window resets choosen_map to 0, so it does not reappear on the next
        // visit by itself.
        if(PlayerPrefs.GetInt("rate_on", 1) == 1 && Initializer.choosen_map%3 == 1)
            Instantiate(Prefab_ForRate, GameObject.Find("Canvas").transform);
        }
    public void choose_map(int map)
    {
            sound[0].Play();
            // Map 0 always passes this check, because map_unlocked is never below its default of
            // 0.
            if (map <= PlayerPrefs.GetInt("map_unlocked", 0))
            {
                Firebase.Analytics.FirebaseAnalytics.LogEvent("Кнопка_Карта_" + map + "(MapScreen)");
                Initializer.choosen_map = map;
                // Every level tagged maps goes back to normal size before the chosen one is
                // enlarged to 1.2.
                for (int i = 0; i < GameObject.FindGameObjectsWithTag("maps").Length; i++)
                {
                    GameObject.FindGameObjectsWithTag("maps")[i].GetComponent<RectTransform>().localScale = new Vector2(1, 1);
                }
                // Removes the object named OnGame(Clone) left by an earlier choice before a new
                // start button is placed.
                if (GameObject.Find("OnGame(Clone)"))
                {
                    Destroy(GameObject.Find("OnGame(Clone)"));
                }
                Instantiate(Next, GameObject.Find("LvLs/LvL_" + map).transform);
                GameObject.Find("LvL_" + map).GetComponent<RectTransform>().localScale = new Vector2(1.2f, 1.2f);
            }
            else
            {
                Instantiate(Prefab_Quest, GameObject.Find("Canvas").transform);
                GameObject.Find("text_ok").GetComponent<Text>().text = Localizator.GetTextValue("lock_text");
            }
            if (map == 0 && PlayerPrefs.GetInt("map_unlocked", 0) == 0)
            {
                tutorial.GetComponent<Animator>().Play("tutorial_2");
            }
    }
    public void go_shop()
    {
            sound[0].Play();
            if (PlayerPrefs.GetInt("tut_shop", 0) == 0 && PlayerPrefs.GetInt("map_unlocked", 0) >= 2)
            {
                PlayerPrefs.SetInt("tut_shop", 1);
            }
                GameObject.Find("Dont_destroy").GetComponent<ADS>().Show("ShopScreen");
    }
    private void LateUpdate()
    {
            // prefab is assigned only in buy_coins. After Destroy, Unity's overloaded null check
            // treats it as null, so the next Escape goes back instead.
            if (Input.GetKeyDown(KeyCode.Escape))
            {
                if (prefab != null)// если было нажато окно ADV (пополнить монетки)  при нажатии Escape окно закроется
                {
                    Destroy(prefab);
                }
                else// если его реально не было
                {
                    onBack();
                }
            }
    }
    public void onBack()
    {
            sound[0].Play();
            GameObject.Find("Dont_destroy").GetComponent<ADS>().ShowBack("StartScreen");
    }
    private void Update()
        {
        txt_coins.text = Initializer.coins.ToString();
        // star_cnt defaults to 1, so the star line is spawned once and the key then stays at 2.
        if (PlayerPrefs.GetInt("star_cnt", 1) == 1)
            {
            Instantiate(Prefab_StarLine, GameObject.Find("BG").transform);
            PlayerPrefs.SetInt("star_cnt", 2);
            }
        }
    }
