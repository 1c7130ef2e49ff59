// Stand-in for UnityEngine.Sprite: a named placeholder with its texture and area.
namespace UnityEngine
{
    public class Sprite : Object
    {
        public Texture2D texture;
        public Rect rect;

        public static Sprite Create(Texture2D texture, Rect rect, Vector2 pivot)
        {
            return new Sprite { texture = texture, rect = rect, name = "Sprite " + rect.width + "x" + rect.height };
        }
    }
}
