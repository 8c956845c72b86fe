using UnityEngine;

/// <summary>
/// Rating prompt; "yes" opens the rating window, and only "no" writes the rate_on preference.
/// </summary>
public class For_rate : MonoBehaviour
{
    AudioSource[] sound;
    // Use this for initialization
    void Start ()
    {
        sound = GameObject.Find("Dont_destroy").GetComponents<AudioSource>();   
    }
	
    public void yes()
    {
        sound[3].Play();
        Instantiate(GameObject.Find("Dont_destroy").GetComponent<dont_destroy>().Prefab_Rate);
        Destroy(this.gameObject);
    }
    public void no()
    {
        sound[1].Play();
        PlayerPrefs.SetInt("rate_on",0);
        Destroy(this.gameObject);
    }
    public void later()
    {
        sound[1].Play();
        Destroy(this.gameObject);
    }
}
