/*
 * Holds the game's shared static state (chosen bow, arrow, hero and map, coins, music flag and
 * counters) and runs once at launch. Awake picks Russian or English from the system language and
 * keeps the screen awake, and Start reads saved progress from PlayerPrefs before loading the start
 * screen.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using Firebase;
using Firebase.Analytics;

public class Initializer : MonoBehaviour
    {
    public static int choosen_bow = 1;
    public static int choosen_arrow = 1;
    public static int choosen_hero = 1;
    public static int rate_counter = 0;
    public static int coins;
    public static int choosen_map = 0;
    public static bool music_on = true;
    public static string need_object = string.Empty;
    public static bool firstGameOver = false;
    public static bool dont_destroy;
    public static bool start_on;
    public static int rate_on;
    public static bool tutorial;
    public static int need_coins;
    public static int ADV_clicks;
    public static int numb_sesion;
    void Awake()
        {
        if (Application.systemLanguage == SystemLanguage.Russian)
            Localizator.activeLanguage = Language.Russian;
        else
            Localizator.activeLanguage = Language.English;
        Screen.sleepTimeout = SleepTimeout.NeverSleep;
        }
    void Start()
        {
        LoadUnlock();
        SceneManager.LoadScene("StartScreen");
        }
    void Next()
        {
        SceneManager.LoadScene("StartScreen");
        }
    private void LoadUnlock()
        {
        // The first bow, arrow and hero are written as unlocked on every launch, so they are
        // always available.
        PlayerPrefs.SetInt("unlock_bow_1", 1);
        PlayerPrefs.SetInt("unlock_arrow_1", 1);
        PlayerPrefs.SetInt("unlock_hero_1", 1);
        // The tutorial flag is stored as a string and parsed, so a saved value that is not "True"
        // or "False" makes bool.Parse throw.
        if (PlayerPrefs.HasKey("tutorial")) tutorial = bool.Parse(PlayerPrefs.GetString("tutorial"));
        else tutorial = false;
        if (PlayerPrefs.HasKey("coins")) coins = PlayerPrefs.GetInt("coins");
        else coins = 0;
        if (PlayerPrefs.HasKey("numb_sesion")) numb_sesion = PlayerPrefs.GetInt("numb_sesion");
        else numb_sesion = 1;
        }
    }
