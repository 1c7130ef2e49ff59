// Stand-in for UnityEngine.Time: fixed-step virtual time kept by Engine; real time also counts
// the real seconds since the current frame began.
namespace UnityEngine
{
    public static class Time
    {
        public static float deltaTime { get { return Engine.FrameTime; } }
        public static float time { get { return Engine.time; } }
        public static float realtimeSinceStartup { get { return Engine.time + (float)Engine.frameClock.Elapsed.TotalSeconds; } }
    }
}
