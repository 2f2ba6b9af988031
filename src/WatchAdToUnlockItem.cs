/// <summary>
/// The watch-ad-to-unlock info of the paint and wheel tabs.
/// </summary>
public class WatchAdToUnlockItem
{
    public static void CloseInfo()
    {
        UITween.HideTween("WatchAdToUnlockItem");
    }
}
