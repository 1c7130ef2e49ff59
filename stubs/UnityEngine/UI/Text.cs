// Stand-in for UnityEngine.UI.Text: holds its text; the host prints it.
namespace UnityEngine.UI
{
    public class Text : Graphic
    {
        string shownText = string.Empty;

        public virtual string text
        {
            get { return shownText; }
            set { shownText = value ?? string.Empty; }
        }
    }
}
