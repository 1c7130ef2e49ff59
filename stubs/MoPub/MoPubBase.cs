// Stand-in for the MoPub ad SDK's base types: the SDK configuration and banner positions.
public class MoPubBase
{
    public enum AdPosition
    {
        TopCenter,
        BottomCenter
    }

    public class SdkConfiguration
    {
        public string AdUnitId;
    }
}
