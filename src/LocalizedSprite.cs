/*
 * Sets its Image's sprite from Localizator at start when a key is set, and setKey swaps in another
 * key's sprite later.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedSprite : MonoBehaviour
    {
    public string key;
    void Start()
        {
        if (!key.Equals(string.Empty))
            {
            GetComponent<Image>().sprite = Localizator.GetSpriteValue(key);
            }
        }
    void Update()
        {
        }

    public void setKey(string key)
        {
        GetComponent<Image>().sprite = Localizator.GetSpriteValue(key);
        }
    }
