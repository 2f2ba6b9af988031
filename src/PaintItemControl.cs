using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;
using UnityEngine;

/// <summary>
/// Fills its scroller with the current car's paint_list.
/// </summary>
public class PaintItemControl : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller scroller;

    public CarItemsView cellViewPrefab;

    protected virtual CarItemsView.ItemType ItemType
    {
        get { return CarItemsView.ItemType.paint; }
    }

    protected virtual List<GameDataEditor.GDEItemData> Items
    {
        get { return Garage.instance.GetNowCar().paint_list; }
    }

    /// <summary>
    /// The list is always refilled; a reset also brings its first item to the snap point.
    /// </summary>
    public void FreshView(bool reset)
    {
        scroller.Delegate = this;
        scroller.ReloadData();
        if (reset)
        {
            scroller.JumpToDataIndex(0);
        }
    }

    public int GetNumberOfCells(EnhancedScroller scroller)
    {
        return Items.Count;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex)
    {
        CarItemsView view = scroller.GetCellView(cellViewPrefab) as CarItemsView;
        view._data = Items[dataIndex];
        view.type = ItemType;
        return view;
    }
}
