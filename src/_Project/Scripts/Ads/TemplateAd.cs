using System;

namespace Advertise
{
    // What an ad kernel offers for ad kinds of type T.
    public interface TemplateAd<T>
    {
        void ShowVideo(T videoType, Action onFinishedCallback, Action onSkippedCallback, Action onFailedCallBack);
    }
}

// In the global namespace so that every caller sees it: a video with only the reward callback.
public static class TemplateAdExtensions
{
    public static void ShowVideo<T>(this Advertise.TemplateAd<T> ad, T videoType, Action onFinishedCallback)
    {
        ad.ShowVideo(videoType, onFinishedCallback, null, null);
    }
}
