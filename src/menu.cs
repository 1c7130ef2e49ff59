using UnityEngine;
using UnityEngine.SceneManagement;

public class menu : MonoBehaviour
{
    // Use this for initialization
    void Start()
    {
    }

    // Update is called once per frame
    void Update()
    {

    }

    public void openGame()
    {
        // Loads the scene by name, so a scene called "Game" must be in the build.
        PuzzlePreview.OpenLastGame();
        SceneManager.LoadScene("Game");
    }
}
