// Stand-in for UnityEngine.EventSystems.IPointerDownHandler.
namespace UnityEngine.EventSystems
{
    /// <summary>
    /// Unlike Unity's interface, this one does not extend IEventSystemHandler.
    /// </summary>
    public interface IPointerDownHandler
    {
        void OnPointerDown(PointerEventData eventData);
    }
}
