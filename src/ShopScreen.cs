/*
 * Runs the shop. On start it takes the sounds from Dont_destroy and shows a lock over each bow,
 * arrow and hero not unlocked in PlayerPrefs. Choosing an unlocked item sets the matching
 * Initializer.choosen_ field. A locked one sets the price and kind in Initializer and opens the
 * buy window. Back or Escape leaves through ADS.ShowBack to MapScreen, and the coin label
 * refreshes each frame.
 */
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shop: an owned bow, arrow or hero is chosen for the next level; any other is bought through
/// Buy_window.
/// </summary>
public class ShopScreen : MonoBehaviour
    {
    [Header("Locks over items 1, 2, ... of each kind")]
    public Image[] lock_bow;
    public Image[] lock_arrow;
    public Image[] lock_hero;
    public Text txt_coins;
    AudioSource[] sound;
    private void Start()
        {
        sound = GameObject.Find("Dont_destroy").GetComponents<AudioSource>();
        unlock();
        }
    public void unlock()
        {
        show_locks(lock_bow, "bow");
        show_locks(lock_arrow, "arrow");
        show_locks(lock_hero, "hero");
        }
    void show_locks(Image[] locks, string kind)
        {
        for (int i = 0; i < locks.Length; i++)
            {
            // Lock i covers item i+1, so locks[0] of bows reads unlock_bow_1. A missing key counts
            // as locked.
            locks[i].enabled = PlayerPrefs.GetInt("unlock_" + kind + "_" + (i + 1), 0) != 1;
            }
        }
    public void choose_bow(int bow)
        {
        choose("bow", bow, ref Initializer.choosen_bow);
        }
    public void choose_arrow(int arrow)
        {
        choose("arrow", arrow, ref Initializer.choosen_arrow);
        }
    public void choose_hero(int hero)
        {
        choose("hero", hero, ref Initializer.choosen_hero);
        }
    void choose(string kind, int number, ref int choosen)
        {
        // sound is filled in Start, so choosing before Start has run would fail here.
        sound[0].Play();
        if (PlayerPrefs.GetInt("unlock_" + kind + "_" + number, 0) == 1)
            {
            choosen = number;
            }
        else
            {
            // The price is 5 per number; Buy_window divides it by 5 for the unlock key.
            Initializer.need_object = kind;
            // Item 3 costs 15 coins.
            Initializer.need_coins = 5 * number;
            // The window is made before txt_buy is looked up, because Find only sees it once it
            // exists.
            Instantiate(GameObject.Find("Dont_destroy").GetComponent<dont_destroy>().Prefab_Buy, GameObject.Find("Canvas").transform);
            // The text joins the localized kind prefix, the price and the localized suffix.
            GameObject.Find("txt_buy").GetComponent<Text>().text = Localizator.GetTextValue("buy_text_" + kind) + Initializer.need_coins + Localizator.GetTextValue("buy_text");
            }
        }
    public void onBack()
        {
        sound[0].Play();
        GameObject.Find("Dont_destroy").GetComponent<ADS>().ShowBack("MapScreen");
        }
    private void LateUpdate()
        {
        if (Input.GetKeyDown(KeyCode.Escape))
            {
            onBack();
            }
        }
    private void Update()
        {
        txt_coins.text = Initializer.coins.ToString();
        }
    }
