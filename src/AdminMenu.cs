using UnityEngine;
using UnityEngine.SceneManagement;

public class AdminMenu : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {

    }

    // Update is called once per frame
    void Update()
    {

    }
    public void resetGame()
    {
        // Erases every PlayerPrefs key, including progress, settings and the saved menu tab.
        PlayerPrefs.DeleteAll();
    }
}
