/*
 * Applies the saved sound setting by setting the global AudioListener volume to 1 or 0. This runs
 * on start and whenever settings call UpdateMute.
 */
using UnityEngine;

public class SoundManager : MonoBehaviour
{
    void Start()
    {
        UpdateMute();
    }

    void Update()
    {
    }

    public static void UpdateMute()
    {
        if (PlayerPrefsManager.GetSound())
        {
            AudioListener.volume = 1f;
            Debug.Log("un muted");
        }
        else
        {
            AudioListener.volume = 0f;
            Debug.Log("muted");
        }
    }
}
