// Stand-in for UnityEngine.SystemLanguage.
namespace UnityEngine
{
    public enum SystemLanguage
    {
        Arabic = 1,
        English = 10
    }
}
