// Stand-in for UnityEngine.TextureFormat.
namespace UnityEngine
{
    public enum TextureFormat
    {
        RGB24 = 3
    }
}
