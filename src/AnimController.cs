/*
 * Singleton that runs the hole transition when the scene starts and on request. The static
 * freshSession flag skips the opening animation on the first load in a process; every later load
 * closes the hole and then animates it open.
 */
using UnityEngine;

public class AnimController : MonoBehaviour {



    public static AnimController instance;
    public static bool fromMenu;
    public GameObject line;

    public GameObject backButton;
    private static bool freshSession = true;

    private void Awake () {
        instance = this;
    }

	// Use this for initialization
	void Start () {
        initAnim();
	}
	
	

    void initAnim()
    {
        if (!freshSession)
        {
            HoleController.instance.close();
            HoleController.instance.openAnim();
        }

        freshSession = false;
    }



    public void outAnim()
    {
        HoleController.instance.closeAnim();
    }
}
