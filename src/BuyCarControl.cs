using EnhancedUI.EnhancedScroller;
using UnityEngine;

/// <summary>
/// Fills the buy-car scroller with the garage's cars, snapped to the chosen one.
/// </summary>
public class BuyCarControl : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller scroller;

    public BuyCarItemView cellViewPrefab;

    public void freshData()
    {
        scroller.Delegate = this;
        scroller.ReloadData();
        scroller.JumpToDataIndex(Garage.instance.nowCar);
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return Garage.instance.cars.Count;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        return scroller.GetCellView(cellViewPrefab);
    }
}
