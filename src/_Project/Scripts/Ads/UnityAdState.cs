namespace Advertise
{
    // How a Unity Ads video ended.
    public enum UnityAdState
    {
        FINISHED,
        SKIPPED,
        FAILED
    }
}
