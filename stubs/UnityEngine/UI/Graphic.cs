// Stand-in for UnityEngine.UI.Graphic: a coloured UI element (nothing is drawn).
namespace UnityEngine.UI
{
    public class Graphic : MonoBehaviour
    {
        Color graphicColor = Color.white;
        public bool raycastTarget = true;

        public virtual Color color
        {
            get { return graphicColor; }
            set { graphicColor = value; }
        }

        protected virtual void Start()
        {
        }
    }
}
