namespace Advertise
{
    // Told how a Unity Ads video ended.
    public delegate void UnityAdsCallBack<T>(T state);
}
