/*
 * Start button for a chosen level. It sits lower on map 0, and a click plays the button sound and
 * passes GameScreen to the ADS component.
 */
using UnityEngine;
using UnityEngine.SceneManagement;
using UnityEngine.UI;
using Firebase.Analytics;

public class btnOnGame : MonoBehaviour {


    private void Start()
    {
        if (Initializer.choosen_map == 0) 
            GetComponent<RectTransform>().anchoredPosition = new Vector2(0, -30);
    }
    public void OnGame()
    {
        GameObject.Find("Dont_destroy").GetComponents<AudioSource>()[0].Play();
        GameObject.Find("Dont_destroy").GetComponent<ADS>().Show("GameScreen");
    }
    
}
