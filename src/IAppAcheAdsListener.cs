/// <summary>
/// Told what becomes of the AppAche ad: loaded, failed to load, or its window closed.
/// </summary>
public interface IAppAcheAdsListener
{
    void onClose();
    void onFail();
    void onLoad();
}
