// Stand-in for UnityEngine.EventSystems.PointerEventData: where the pointer is.
namespace UnityEngine.EventSystems
{
    public class PointerEventData
    {
        public Vector2 position;
    }
}
