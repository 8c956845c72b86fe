using UnityEngine;

/// <summary>
/// Rating prompt; only "no" writes the rate_on preference.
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
        Destroy(this.gameObject);
    }
    public void no()
    {
        sound[1].Play();
        PlayerPrefs.SetInt("rate_on",0);
        // This overwrites the same key with a string after the int write.
        PlayerPrefs.SetString("rate_on",Initializer.rate_on.ToString());
        Destroy(this.gameObject);
    }
    public void later()
    {
        sound[1].Play();
        Destroy(this.gameObject);
    }
}
