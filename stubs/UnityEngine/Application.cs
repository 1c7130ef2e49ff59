// Stand-in for UnityEngine.Application: an Android phone; OpenURL logs the address.
namespace UnityEngine
{
    public static class Application
    {
        public static int targetFrameRate = -1;
        public static RuntimePlatform platform { get { return RuntimePlatform.Android; } }
        public static SystemLanguage systemLanguage { get { return SystemLanguage.English; } }
        public static string version { get { return "1.0"; } }
        public static string identifier { get { return "com.example.sudoku"; } }
        public static string productName { get { return "Sudoku"; } }

        public static void OpenURL(string url)
        {
            Debug.Log("OpenURL: " + url);
        }
    }
}
