// Stand-in for UnityEngine.Coroutine: a routine stepped by Engine after Update.
using System.Collections;

namespace UnityEngine
{
    public sealed class Coroutine
    {
        internal IEnumerator routine;
        internal MonoBehaviour owner;
        internal bool done;
        internal long resumeFrame;
        internal float resumeTime;
        internal Coroutine waitFor;
    }
}
