// Stand-in for the EnhancedScroller plug-in (EnhancedUI.EnhancedScroller): a looping list of cell
// views that its delegate gives. Every cell is made, under the scroller, named "Cell N" after its data
// index; the seven visible ones are activeCellViews, with the snapped cell at index 3.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public int dataIndex;
    }

    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);

        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScroller : MonoBehaviour
    {
        public IEnhancedScrollerDelegate Delegate;
        public List<EnhancedScrollerCellView> activeCellViews = new List<EnhancedScrollerCellView>();

        /// <summary>Raised with the data index of the cell that a user's drag ended on.</summary>
        public event Action<int> DragEndEvent;

        private readonly List<EnhancedScrollerCellView> cells = new List<EnhancedScrollerCellView>();
        private int snapDataIndex;

        public void ReloadData()
        {
            foreach (EnhancedScrollerCellView cell in cells) DestroyImmediate(cell.gameObject);
            cells.Clear();
            int count = Delegate.GetNumberOfCells(this);
            for (int i = 0; i < count; i++)
            {
                EnhancedScrollerCellView cell = Delegate.GetCellView(this, i, i);
                cell.dataIndex = i;
                cell.name = "Cell " + i;
                cells.Add(cell);
            }
            JumpToDataIndex(snapDataIndex);
        }

        public void JumpToDataIndex(int dataIndex)
        {
            snapDataIndex = cells.Count == 0 ? 0 : (int)Mathf.Repeat(dataIndex, cells.Count);
            activeCellViews.Clear();
            for (int offset = -3; cells.Count > 0 && offset <= 3; offset++)
                activeCellViews.Add(cells[(int)Mathf.Repeat(snapDataIndex + offset, cells.Count)]);
        }

        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            EnhancedScrollerCellView cell = Instantiate(cellPrefab);
            cell.transform.SetParent(transform, false);
            cell.gameObject.SetActive(true);
            return cell;
        }

        /// <summary>The host's call for a user's drag that ends with the given cell snapped.</summary>
        public void EndDrag(int dataIndex)
        {
            JumpToDataIndex(dataIndex);
            if (DragEndEvent != null) DragEndEvent(dataIndex);
        }
    }
}
