/*
 * Runs the rating pop-up. Choosing one to three stars fills that many stars and shows a comment
 * field and send button. Four or five stars turn the prompt off, open the app's store page and
 * close the window at once. btnSend and btnClose finish the dialog, and the shared Dont_destroy
 * object supplies the sounds and the confirmation prefab.
 */
using UnityEngine;
using UnityEngine.UI;
using UnityEngine.SceneManagement; // библиотека для смены сцен
using Firebase.Analytics;

public class Rate_window : MonoBehaviour
{
    public GameObject[] star;
    /// <summary>
    /// star_fase[1] is the filled star and star_fase[0] the empty one; each star_n fills the first
    /// n stars and empties the rest.
    /// </summary>
    public Sprite[] star_fase;
    public GameObject send;
    public GameObject close;
    public GameObject rate_2;
    public GameObject InputField;
    public int rate_numb;
    AudioSource[] sound_rate;
    // Use this for initialization
    void Start()
    {
        // Reparented under Canvas with worldPositionStays false, so its local layout is kept
        // instead of its world position.
        transform.SetParent(GameObject.Find("Canvas").transform, false);
        sound_rate = GameObject.Find("Dont_destroy").GetComponents<AudioSource>();
        // Resetting the chosen map makes MapScreen's rate check, which needs choosen_map % 3 == 1,
        // fail until another map is chosen.
        Initializer.choosen_map = 0;
    }
    public void star_1()
    {
        sound_rate[0].Play();
        rate_numb = 1;
        rate_2.GetComponent<Image>().enabled = true;
        InputField.SetActive(true);
        send.GetComponent<Animator>().SetBool("down",true);
        star[0].GetComponent<Image>().sprite = star_fase[1];
        star[1].GetComponent<Image>().sprite = star_fase[0];
        star[2].GetComponent<Image>().sprite = star_fase[0];
        star[3].GetComponent<Image>().sprite = star_fase[0];
        star[4].GetComponent<Image>().sprite = star_fase[0];
    }
    public void star_2()
    {
        sound_rate[0].Play();
        rate_numb = 2;
        rate_2.GetComponent<Image>().enabled = true;
        InputField.SetActive(true);
        send.GetComponent<Animator>().SetBool("down", true);
        star[0].GetComponent<Image>().sprite = star_fase[1];
        star[1].GetComponent<Image>().sprite = star_fase[1];
        star[2].GetComponent<Image>().sprite = star_fase[0];
        star[3].GetComponent<Image>().sprite = star_fase[0];
        star[4].GetComponent<Image>().sprite = star_fase[0];
    }
    public void star_3()
    {
        sound_rate[0].Play();
        rate_numb = 3;
        rate_2.GetComponent<Image>().enabled = true;
        InputField.SetActive(true);
        send.GetComponent<Animator>().SetBool("down", true);
        star[0].GetComponent<Image>().sprite = star_fase[1];
        star[1].GetComponent<Image>().sprite = star_fase[1];
        star[2].GetComponent<Image>().sprite = star_fase[1];
        star[3].GetComponent<Image>().sprite = star_fase[0];
        star[4].GetComponent<Image>().sprite = star_fase[0];
    }
    public void star_4()
    {
        sound_rate[0].Play();
        rate_numb = 4;
        rate_2.GetComponent<Image>().enabled = false;
        InputField.SetActive(false);
        send.GetComponent<Animator>().SetBool("down", false);
        star[0].GetComponent<Image>().sprite = star_fase[1];
        star[1].GetComponent<Image>().sprite = star_fase[1];
        star[2].GetComponent<Image>().sprite = star_fase[1];
        star[3].GetComponent<Image>().sprite = star_fase[1];
        star[4].GetComponent<Image>().sprite = star_fase[0];
        // rate_on 0 stops MapScreen from showing this window again.
        PlayerPrefs.SetInt("rate_on", 0);
        Application.OpenURL("https://play.google.com/store/apps/details?id="+ Application.identifier);
        Destroy(this.gameObject);
    }
    public void star_5()
    {
        sound_rate[0].Play();
        rate_numb = 5;
        rate_2.GetComponent<Image>().enabled = false;
        InputField.SetActive(false);
        send.GetComponent<Animator>().SetBool("down", false);
        star[0].GetComponent<Image>().sprite = star_fase[1];
        star[1].GetComponent<Image>().sprite = star_fase[1];
        star[2].GetComponent<Image>().sprite = star_fase[1];
        star[3].GetComponent<Image>().sprite = star_fase[1];
        star[4].GetComponent<Image>().sprite = star_fase[1];
        PlayerPrefs.SetInt("rate_on", 0);
        Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        Destroy(this.gameObject);
    }

    public void btnSend()
    {
        sound_rate[1].Play();
        // A low rating shows a thank-you message in the shared OK window. If no star was chosen,
        // rate_numb is 0, so the window just closes and rate_on is left unchanged, which lets the
        // prompt come back.
        if (rate_numb == 1 || rate_numb == 2 || rate_numb == 3)
        {
            Instantiate(GameObject.Find("Dont_destroy").GetComponent<dont_destroy>().Prefab_ok, GameObject.Find("Canvas").transform);
            GameObject.Find("text_ok").GetComponent<Text>().text = Localizator.GetTextValue("send");

        }
        else if (rate_numb == 4 || rate_numb == 5)
        {
            Application.OpenURL("https://play.google.com/store/apps/details?id=" + Application.identifier);
        }
        Destroy(this.gameObject);
    }
    public void btnClose()
    {
        sound_rate[1].Play();
        // Closing without a rating turns the prompt off in the same way a high rating does.
        PlayerPrefs.SetInt("rate_on", 0);
        Destroy(this.gameObject);
    }
}
