// Stand-in for UnityEngine.AudioListener: only the global volume.
namespace UnityEngine
{
    public static class AudioListener
    {
        public static float volume = 1f;
    }
}
