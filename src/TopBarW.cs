using UnityEngine;

/// <summary>
/// The top bar; its first-purchase button bills the first-purchase pack.
/// </summary>
public class TopBarW : ZallalinComponent
{
    public string firstPurchaseKey = "first_purchase";

    public void OnFirstPuechaseClick()
    {
        ZallalinSDK.Instance().BillItem(this, firstPurchaseKey);
    }

    public override void BuySucceeded()
    {
        PlayerPrefs.SetInt(FirstPurchaseSingleton.BoughtKey, 1);
        Garage.instance.firstPurchaseReward();
    }
}
