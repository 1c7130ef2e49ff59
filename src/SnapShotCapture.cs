/*
 * Captures the current screen into a sprite and shows it on img.
 */
using UnityEngine;
using UnityEngine.UI;

public class SnapShotCapture : MonoBehaviour
{
    public Image img;
    Sprite shot;

    public void getimg()
    {
        // The previous capture is released before a new one takes its place.
        if (shot != null)
        {
            Destroy(shot.texture);
            Destroy(shot);
        }
        Texture2D texture = getScreenshotTexture();
        shot = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one * .5f);
        img.sprite = shot;
        img.gameObject.SetActive(true);
    }

    /// <summary>
    /// ReadPixels copies from the currently active render target, so the result depends on when in
    /// the frame this is called. Apply then uploads the pixels to the texture.
    /// </summary>
    public Texture2D getScreenshotTexture()
    {
        var image = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        image.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        image.Apply();
        return image;
    }
}
