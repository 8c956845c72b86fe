/*
 * Holds the popup prefabs that other scripts instantiate; the static Initializer.dont_destroy flag
 * lets only the first instance persist across scene loads.
 */
using UnityEngine;
using UnityEngine.UI;

public class dont_destroy : MonoBehaviour {
	public GameObject Prefab_ADV;
    public GameObject Prefab_Rate;
    public GameObject Prefab_ok;
    public GameObject Prefab_Buy;

	// Use this for initialization
	void Start () {
        if (!Initializer.dont_destroy)
        {

            Initializer.dont_destroy = true;
            DontDestroyOnLoad(this.gameObject);
        }
    }
}
