using UnityEngine;
using UnityEngine.UI;

public class SnapShotCapture : MonoBehaviour
{
    public Image img;

    public void getimg()
    {
        Texture2D texture = getScreenshotTexture();
        img.sprite = Sprite.Create(texture, new Rect(0, 0, texture.width, texture.height), Vector2.one * .5f);
        img.gameObject.SetActive(true);
    }

    public Texture2D getScreenshotTexture()
    {
        // RGB24 has no alpha channel, so the capture is fully opaque.
        var image = new Texture2D(Screen.width, Screen.height, TextureFormat.RGB24, false);
        // ReadPixels copies from the active render target, so what is captured depends on when in
        // the frame this is called.
        image.ReadPixels(new Rect(0, 0, Screen.width, Screen.height), 0, 0, false);
        image.Apply();
        return image;
    }
}
