/// <summary>
/// Receives the Zapr video ad's events, passed on by ZaprVideoAdPlugin.
/// </summary>
public interface IZaprVideoAdListener
{
    void onResponseReceived(string vastXml);
    void onVideoAdReady(string vastXml);
    void onVideoAdStarted();
    void onVideoAdClicked();
    void onVideoAdFinished();
    void onVideoPlayerClosed();
    void onVideoAdError(string error);
}
