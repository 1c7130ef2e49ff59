/*
 * For Arabic, mirrors each listed object horizontally by negating its x scale, so right-to-left
 * layouts reuse the same objects.
 */
using UnityEngine;

public class UIFlipper : MonoBehaviour
{
    public GameObject[] objs;
	// Use this for initialization
	void Start ()
    {
		if(PlayerPrefsManager.GetLanguage() == "arabic")
        {
            flipAll();   
        }
	}
	
    public void flipAll()
    {
        foreach (var obj in objs)
        {
            Vector3 scale = obj.transform.localScale;
            scale.x *= -1;
            obj.transform.localScale = scale;
        }
    }
}
