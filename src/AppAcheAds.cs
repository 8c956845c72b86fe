/*
 * Fetches one promoted-game ad and its picture from a web API and caches them in the static
 * AppAcheAd holder. LoadAd runs the fetch as a coroutine on a caller-supplied MonoBehaviour.
 * _LoadAd reads caption, image and url from the JSON reply, then chains LoadImage to download the
 * picture and turn it into a sprite. Only then does IsLoaded become true and the listener receive
 * onLoad; either request failing sets it false and calls onFail. Show instantiates the ad canvas
 * prefab, whose scheduler reads the cached fields.
 */
using System.Collections;
using UnityEngine;
using UnityEngine.SceneManagement;

public static class AppAcheAd
{
    private static string key;
    private static string name;
    private static string imageURL;
    private static string gameURL;
    private static Sprite _sprite;

    public static string Key
    {
        get { return key; }
        set { key = value; }
    }

    public static string Name
    {
        get { return name; }
        set { name = value; }
    }

    public static string ImageURL
    {
        get { return imageURL; }
        set { imageURL = value; }
    }

    public static string GameURL
    {
        get { return gameURL; }
        set { gameURL = value; }
    }

    public static Sprite sprite
    {
        get { return _sprite; }
        set { _sprite = value; }
    }
}

public class AppAcheAds : MonoBehaviour
{
    private static GameObject prefab;
    /// <summary>
    /// Stays true from an earlier success until a later load fails, so it reflects the latest
    /// finished attempt.
    /// </summary>
    private static bool isLoaded = false;
    private static IAppAcheAdsListener listener;
    /// <summary>
    /// The AppAche API address; a setting, so that another server can stand in for it.
    /// </summary>
    public static string ApiURL = "https://www.appache.me/api/games/";

    public static bool IsLoaded
    {
        get { return isLoaded; }
    }

    public static IAppAcheAdsListener Listener
    {
        get { return listener; }
        set { listener = value; }
    }

    private void Start()
    {
        prefab = Resources.Load("AppAcheAdsPrefabs/AppAcheAdsCanvas") as GameObject;
    }

    public static void LoadAd(string key, MonoBehaviour context)
    {
        // The static methods cannot start coroutines themselves, so they borrow the caller's
        // MonoBehaviour; the load stops if that object is destroyed.
        context.StartCoroutine(_LoadAd(key, context));
    }

    public static void Show()
    {
        // Start only runs when an AppAcheAds component exists in the scene, so Show loads the
        // prefab itself when needed.
        if (prefab == null)
        {
            prefab = Resources.Load("AppAcheAdsPrefabs/AppAcheAdsCanvas") as GameObject;
        }

        Instantiate(prefab);
    }


    public static IEnumerator _LoadAd(string key, MonoBehaviour ctx)
    {
        // With a Russian system language and key K, the request goes to ApiURL + K + "/rus/"; any
        // other language uses "/eng/".
        var loc = (Application.systemLanguage == SystemLanguage.Russian) ? "/rus/" : "/eng/";
        var url = ApiURL + key + loc;
        var www = new WWW(url);

        yield return www;

        if (www.error == null)
        {
            Debug.Log(www.text);

            var json = SimpleJSON.JSON.Parse(www.text);

            AppAcheAd.Name = json["caption"];
            AppAcheAd.ImageURL = json["image"];
            AppAcheAd.GameURL = json["url"];
            // Stored so the scheduler can build the click-report address from the same key.
            AppAcheAd.Key = key;

            // The image is loaded on the same context; IsLoaded is not set here, so it only means
            // ready once the sprite exists too.
            ctx.StartCoroutine(LoadImage());
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);

            isLoaded = false;

            if (listener != null)
            {
                listener.onFail();
            }
        }
    }

    private static IEnumerator LoadImage()
    {
        var url = AppAcheAd.ImageURL;
        var www = new WWW(url);

        yield return www;

        if (www.error == null)
        {
            Debug.Log(www.text);

            // The rect spans the whole downloaded texture, with the pivot at its bottom-left
            // corner.
            AppAcheAd.sprite = Sprite.Create(www.texture, new Rect(0, 0, www.texture.width, www.texture.height),
                new Vector2(0, 0));

            isLoaded = true;

            if (listener != null)
            {
                listener.onLoad();
            }
        }
        else
        {
            Debug.Log("WWW Error: " + www.error);

            isLoaded = false;

            if (listener != null)
            {
                listener.onFail();
            }
        }
    }
}
