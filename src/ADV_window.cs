using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Ad offer popup; both buttons close the window, and only the decline path restores game time, unless a
/// GameOver screen is present.
/// </summary>
public class ADV_window : MonoBehaviour
{
    AudioSource[] sound_ADV;

		
	// Use this for initialization
	void Start ()
    {
        // Sound indices used below assume the fixed order of AudioSource components on the
        // persistent object.
        sound_ADV = GameObject.Find("Dont_destroy").GetComponents<AudioSource>();
    }
    public void yes_adv()
    {
        sound_ADV[2].Play();
        GameObject.Find("Dont_destroy").GetComponent<ADS>().ShowVideoAds();
        Destroy(this.gameObject);
    }
    public void no_adv()
    {
        if (!GameObject.Find("GameOver(Clone)"))
        {
            Time.timeScale = 1;
        }
        sound_ADV[0].Play();
        Destroy(this.gameObject);
    }
}
