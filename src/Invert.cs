using System.Collections.Generic;
using UnityEngine;
using UnityEngine.UI;

namespace DUI
{
    /// <summary>
    /// Night mode: shows every Graphic under this object inverted while the saved night setting is
    /// on, also those the game creates or recolours later.
    /// </summary>
    public class Invert : MonoBehaviour
    {
        public static Invert instance;
        /// <summary>
        /// The colour each graphic was last shown with while inverted; a graphic whose colour
        /// differs from it has been recoloured by the game since.
        /// </summary>
        Dictionary<Graphic, Color> shown = new Dictionary<Graphic, Color>();

        void Awake()
        {
            instance = this;
        }

        void Start()
        {
            updateNight();
        }

        void LateUpdate()
        {
            updateNight();
        }

        public void updateNight()
        {
            bool night = PlayerPrefsManager.GetNightMode();
            if (!night && shown.Count == 0)
            {
                return;
            }
            foreach (Graphic graphic in GetComponentsInChildren<Graphic>(true))
            {
                Color last;
                Color c = graphic.color;
                // Only a new red, green or blue counts as a recolour; a fade changes alpha alone.
                bool same = shown.TryGetValue(graphic, out last) && c.r == last.r && c.g == last.g && c.b == last.b;
                if (night)
                {
                    graphic.color = same ? c : inverted(c);
                    shown[graphic] = graphic.color;
                }
                else if (same)
                {
                    graphic.color = inverted(c);
                }
            }
            if (!night)
            {
                shown.Clear();
            }
        }

        static Color inverted(Color c)
        {
            return new Color(1 - c.r, 1 - c.g, 1 - c.b, c.a);
        }
    }
}
