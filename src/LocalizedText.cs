/*
 * Fills its Text from Localizator at start when key is non-empty, and setKey replaces it with
 * another key's value.
 */
using UnityEngine;
using UnityEngine.UI;

public class LocalizedText : MonoBehaviour
{
    public string key;
    void Start()
    {
        if (!key.Equals(string.Empty))
        {
            GetComponent<Text>().text = Localizator.GetTextValue(key);
        }
    }
    public void setKey(string key)
        {
        GetComponent<Text>().text = Localizator.GetTextValue(key);
        }
}
