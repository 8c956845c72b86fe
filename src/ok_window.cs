/*
 * Generic OK dialog whose behaviour depends on its text_ok label. When the label shows the
 * localized win message, the share image is enabled and OK leaves for the map screen with time
 * resumed; any other message is simply closed. share passes Share_Screen to the ADS component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;

public class ok_window : MonoBehaviour
    {
    public Image share_;
    void Start()
        {
        if (GameObject.Find("text_ok").GetComponent<Text>().text == Localizator.GetTextValue("win"))
            {
            share_on();
            }
        }
    public void share_on()
        {
        share_.enabled = true;
        }
    public void OK()
        {
        GameObject.Find("Dont_destroy").GetComponents<AudioSource>()[0].Play();
        if (GameObject.Find("text_ok").GetComponent<Text>().text == Localizator.GetTextValue("win"))
            {
            GameObject.Find("Dont_destroy").GetComponent<ADS>().Show("MapScreen");
            Time.timeScale = 1;
            }
        else
            {
            Destroy(this.gameObject);
            }
        }
    public void share() //Кнопка в окне Ок после каждой игры
        {
        GameObject.Find("Dont_destroy").GetComponents<AudioSource>()[0].Play();
        GameObject.Find("Dont_destroy").GetComponent<ADS>().Show("Share_Screen");
        }
    }
