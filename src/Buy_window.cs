/*
 * Confirms a purchase whose kind and price come from the static Initializer.need_object and
 * Initializer.need_coins, which callers such as GameOver.continueGame and GameScreen.addLives set
 * just before instantiating this window. buy_yes picks a branch by need_object. When coins suffice
 * it deducts the price, and otherwise it opens the ad offer window. Either way it saves the coin
 * total and destroys the window. buy_no only plays a sound, restores time when no GameOver screen
 * exists, and closes.
 */
using UnityEngine;
using UnityEngine.UI;

public class Buy_window : MonoBehaviour
{
    AudioSource[] sound;
    
    private void Start()
    {
        sound = GameObject.Find("Dont_destroy").GetComponents<AudioSource>();   
    }

    public void buy_yes()
    {
        sound[2].Play();
        // Shop items: the unlock key ends with the price divided by five, so "bow" at 10 coins
        // writes unlock_bow_2, and then the shop screen refreshes.
        if ((Initializer.need_object == "arrow")||(Initializer.need_object == "hero")|| (Initializer.need_object == "bow"))
        {
            if (Initializer.coins >= Initializer.need_coins)
            {
                Initializer.coins -= Initializer.need_coins;
                PlayerPrefs.SetInt("unlock_"+Initializer.need_object+"_"+(Initializer.need_coins/5),1);
                GameObject.Find("Canvas").GetComponent<ShopScreen>().unlock();
            }
            else
            {
                // The ad window's text is found by the object name Text_adv right after the window
                // is instantiated.
                Instantiate(GameObject.Find("Dont_destroy").GetComponent<dont_destroy>().Prefab_ADV, GameObject.Find("Canvas").transform);
                GameObject.Find("Text_adv").GetComponent<Text>().text = Localizator.GetTextValue("no_money") + Localizator.GetTextValue("ads_text");
            }
        }
        else
        if (Initializer.need_object == "resurect")
        {
            if (Initializer.coins >= Initializer.need_coins)
            {
                    
                Initializer.coins -= Initializer.need_coins;
                // On success the GameOver screen restores time and destroys itself.
                GameObject.Find("GameOver(Clone)").GetComponent<GameOver>().post_continueGame();
            }
            else
            {
                Instantiate(GameObject.Find("Dont_destroy").GetComponent<dont_destroy>().Prefab_ADV, GameObject.Find("Canvas").transform);
                GameObject.Find("Text_adv").GetComponent<Text>().text = Localizator.GetTextValue("no_money") + Localizator.GetTextValue("ads_text");
            }
        }
        else
        {
            // Any other need_object, such as add_live from GameScreen.addLives, buys one life and
            // resumes the time that caller paused.
            if (Initializer.coins >= Initializer.need_coins)
            {

                
                Initializer.coins -= Initializer.need_coins;
                GameObject.Find("Canvas").GetComponent<GameScreen>().lifes += 1;
                Time.timeScale=1;
            }
            else
            {
                Instantiate(GameObject.Find("Dont_destroy").GetComponent<dont_destroy>().Prefab_ADV, GameObject.Find("Canvas").transform);
                GameObject.Find("Text_adv").GetComponent<Text>().text = Localizator.GetTextValue("no_money") + Localizator.GetTextValue("ads_text");
            }
        }
        PlayerPrefs.SetInt("coins", Initializer.coins);
        Destroy(this.gameObject);
    }
    public void buy_no()
    {
        sound[0].Play();
        // Time stays stopped while a GameOver screen is present.
        if (!GameObject.Find("GameOver(Clone)"))
        {
            Time.timeScale=1;
        }
        Destroy(this.gameObject);
    }

    
}
