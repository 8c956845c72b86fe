/*
 * Scrolls a star line right by 2 units each frame while time runs at scale 1. Once, when its world
 * x passes 0, it sets star_cnt to 1 so GameScreen.Update spawns the next line, and it removes
 * itself 30 seconds later.
 */
using UnityEngine;

public class FonMoving : MonoBehaviour
{
    RectTransform star_pos;
    int fase=1;
	// Use this for initialization
	void Start () 
    {
        Time.timeScale = 1;
        star_pos = GetComponent<RectTransform>();
        
    }
	
	// Update is called once per frame
	void Update () 
    {
        if (Time.timeScale == 1)
        {
            star_pos.anchoredPosition += Vector2.right * 2f;
            
        }
        if (fase == 1)
        {
            if (star_pos.position.x > 0)
            {
                PlayerPrefs.SetInt("star_cnt",1);
                fase = 2;
                Destroy(this.gameObject,30);
            }
        }
    }
}
