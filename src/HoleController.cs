using UnityEngine;

/// <summary>
/// The round mask over the screen that closes before a scene change and opens after it; its size
/// is the opening.
/// </summary>
public class HoleController : MonoBehaviour
{
    public static HoleController instance;
    const float animTime = 0.6f;
    static Vector2 openSize = Vector2.one * 3000;
    RectTransform rect;

    void Awake()
    {
        instance = this;
        rect = GetComponent<RectTransform>();
    }

    public void close()
    {
        rect.sizeDelta = Vector2.zero;
    }

    public void open()
    {
        rect.sizeDelta = openSize;
    }

    public void closeAnim()
    {
        animate(Vector2.zero);
    }

    public void openAnim()
    {
        animate(openSize);
    }

    void animate(Vector2 size)
    {
        Move move = new Move(gameObject);
        move.rect.endSize = size;
        move.animTime = animTime;
        move.run();
    }
}
