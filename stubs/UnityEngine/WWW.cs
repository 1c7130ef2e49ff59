// Stand-in for UnityEngine.WWW: only URL escaping (spaces as '+').
namespace UnityEngine
{
    public class WWW
    {
        public static string EscapeURL(string s)
        {
            return System.Net.WebUtility.UrlEncode(s);
        }
    }
}
