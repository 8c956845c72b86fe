using System.Collections;
using UnityEngine;
using UnityEngine.UI;

/// <summary>
/// Shows the current cross-promotion ad as an icon, placed as the icon fields of ADS say. A tap opens
/// the game's page and sends the click.
/// </summary>
public class AppAcheAdsIcon : MonoBehaviour
{
    public static void LoadAd(string key, MonoBehaviour context)
    {
        context.StartCoroutine(_LoadAd(key, context.GetComponent<ADS>()));
    }

    private static IEnumerator _LoadAd(string key, ADS ads)
    {
        // AppAcheAds loads the ad; if it never loads, no icon is shown.
        while (!AppAcheAds.IsLoaded || AppAcheAd.Key != key || !GameObject.Find(ads.NameParentForIcon))
        {
            yield return null;
        }

        var icon = new GameObject("AppAcheAdsIcon", typeof(RectTransform), typeof(Image), typeof(AppAcheAdsIcon));
        icon.GetComponent<Image>().sprite = AppAcheAd.sprite;
        var rect = icon.GetComponent<RectTransform>();
        rect.anchorMin = ads.AnchorMin;
        rect.anchorMax = ads.AnchorMax;
        rect.anchoredPosition = new Vector2(ads.BannerPositionX, ads.BannerPositionY);
        rect.sizeDelta = new Vector2(ads.SizeIcon, ads.SizeIcon);
        rect.SetParent(GameObject.Find(ads.NameParentForIcon).transform, false);
    }

    public void onClick()
    {
        StartCoroutine(AppAcheAdsScheduler.sendClick());

        Application.OpenURL(AppAcheAd.GameURL);
    }
}
