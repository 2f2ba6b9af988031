/*
 * Simulates a click on the child named Cell 0, calling BuyCarItemView's handler if that component
 * is present, else CarItemsView's.
 */
using UnityEngine;

public class FreeClick : MonoBehaviour
{

    public void FreeFirstClick()
    {
        GameObject g = transform.Find("Cell 0").gameObject;
        if (g.GetComponent<BuyCarItemView>())
        {
            g.GetComponent<BuyCarItemView>().OnClick();
        }
        else
        {
            g.GetComponent<CarItemsView>().OnClick_Jump();
        }
    }
}
