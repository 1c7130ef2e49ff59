// Stand-in for UnityEngine.SystemInfo.
namespace UnityEngine
{
    public static class SystemInfo
    {
        public static string deviceUniqueIdentifier
        {
            // The id is built from the machine name, so every run on one computer gives the same
            // value, while Unity gives an id specific to the device.
            get { return "device-" + System.Environment.MachineName.ToLowerInvariant(); }
        }
    }
}
