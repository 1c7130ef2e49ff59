using UnityEngine;
using UnityEngine.UI;

namespace DUI
{
    /// <summary>
    /// Night mode: inverts the colours of every Graphic under this object while the saved night
    /// setting is on.
    /// </summary>
    public class Invert : MonoBehaviour
    {
        public static Invert instance;
        bool inverted;

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            updateNight();
        }

        public void updateNight()
        {
            if (PlayerPrefsManager.GetNightMode() == inverted)
            {
                return;
            }
            inverted = !inverted;
            foreach (Graphic graphic in GetComponentsInChildren<Graphic>(true))
            {
                Color c = graphic.color;
                graphic.color = new Color(1 - c.r, 1 - c.g, 1 - c.b, c.a);
            }
        }
    }
}
