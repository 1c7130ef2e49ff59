// Stand-in for UnityEngine.Input: no mouse or keyboard; taps come from the host.
namespace UnityEngine
{
    public static class Input
    {
        public static bool multiTouchEnabled = true;

        public static bool GetMouseButtonDown(int button) { return false; }
        public static bool GetMouseButtonUp(int button) { return false; }
        public static bool GetKeyDown(KeyCode key) { return false; }
    }
}
