// Stand-in for UnityEngine.ScreenCapture: nothing is rendered, so the capture is only logged.
namespace UnityEngine
{
    public static class ScreenCapture
    {
        public static void CaptureScreenshot(string filename)
        {
            Debug.Log("CaptureScreenshot: " + filename);
        }
    }
}
