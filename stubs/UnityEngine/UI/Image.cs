// Stand-in for UnityEngine.UI.Image.
namespace UnityEngine.UI
{
    public class Image : Graphic
    {
        public Sprite sprite;
        /// <summary>
        /// A plain field here, so values outside 0 to 1 are kept, unlike Unity's Image, whose
        /// fillAmount setter clamps to 0 to 1.
        /// </summary>
        public float fillAmount = 1f;
    }
}
