using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows a short message to the player for about two seconds, as an Android short toast does.
/// </summary>
public class ToastMessageScript : MonoBehaviour
{
    public Text toast;
    float hide_time;

    public void showToastOnUiThread(string text)
    {
        toast.text = text;
        toast.enabled = true;
        hide_time = Time.realtimeSinceStartup + 2f;
    }

    void Update()
    {
        // Real time, so that the message also goes while the game is paused.
        if (toast.enabled && Time.realtimeSinceStartup >= hide_time)
        {
            toast.enabled = false;
        }
    }
}
