using UnityEngine;

/// <summary>
/// The first-purchase pack, offered until it is bought.
/// </summary>
public class FirstPurchaseSingleton
{
    public const string BoughtKey = "FirstPurchaseBought";

    public static FirstPurchaseSingleton instance = new FirstPurchaseSingleton();

    public bool CheckButtonState()
    {
        return PlayerPrefs.GetInt(BoughtKey, 0) == 0;
    }
}
