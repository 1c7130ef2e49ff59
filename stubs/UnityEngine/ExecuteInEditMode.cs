// Stand-in for UnityEngine.ExecuteInEditMode: there is no editor, so it marks only.
namespace UnityEngine
{
    [System.AttributeUsage(System.AttributeTargets.Class)]
    public sealed class ExecuteInEditMode : System.Attribute
    {
    }
}
