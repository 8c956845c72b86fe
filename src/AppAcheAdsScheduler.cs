/*
 * Drives the instantiated ad canvas. Start fills the picture and caption from AppAcheAd and sets a
 * Russian button label for Russian systems. onClose and onDownload destroy the canvas and notify
 * the listener; onDownload also reports a click and opens the game's address.
 */
using UnityEngine;
using UnityEngine.UI;
using System.Collections;
using UnityEngine.SceneManagement;

public class AppAcheAdsScheduler : MonoBehaviour {
	void Start () {
		transform.Find("Panel/BodyPanel/Image").GetComponent<Image>().sprite = AppAcheAd.sprite;
		transform.Find("Panel/BodyPanel/Header/headerText").GetComponent<Text>().text = AppAcheAd.Name;

		if(Application.systemLanguage == SystemLanguage.Russian)
			transform.Find("Panel/BodyPanel/GoBtn/Text").GetComponent<Text>().text = "Скачать";
	}

	public void onClose()
	{
		Destroy(gameObject);

		if(AppAcheAds.Listener != null)
		{
			AppAcheAds.Listener.onClose();
		}
	}

	public void onDownload()
	{
		if(AppAcheAds.Listener != null)
		{
			// Notified before opening the link, so the listener's scene change starts whether or
			// not the user returns from the store page.
			AppAcheAds.Listener.onClose();
		}

		StartCoroutine(sendClick());

		Application.OpenURL(AppAcheAd.GameURL);

		Destroy(gameObject);
	}

	public static IEnumerator sendClick()
	{
		// For key K the report goes to ApiURL + K + "/click/"; the reply body is ignored and only
		// an error is logged.
		var url = AppAcheAds.ApiURL + AppAcheAd.Key + "/click/";
		var www = new WWW(url);

		yield return www;

		if (www.error == null)
		{
			
		}
		else
		{
			Debug.Log("WWW Error: " + www.error);
		}
	}
}
