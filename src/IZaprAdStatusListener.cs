/// <summary>
/// Receives the Zapr ad request's status, passed on by ZaprVideoAdPlugin.
/// </summary>
public interface IZaprAdStatusListener
{
    void onAdAlreadyLoaded(string adUnitId);
    void onAdRequestBlocked(int code, string message);
}
