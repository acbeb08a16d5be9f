// Stand-in for the EnhancedScroller asset (EnhancedUI.EnhancedScroller): a looping scroller that
// asks its delegate for its cells, written from the scripts' calls, not the asset's code. Nothing
// scrolls on screen: the host ends a drag on a data index.
using System;
using System.Collections.Generic;
using UnityEngine;

namespace EnhancedUI.EnhancedScroller
{
    public interface IEnhancedScrollerDelegate
    {
        int GetNumberOfCells(EnhancedScroller scroller);
        EnhancedScrollerCellView GetCellView(EnhancedScroller scroller, int dataIndex, int cellIndex);
    }

    public class EnhancedScrollerCellView : MonoBehaviour
    {
        public int dataIndex;
        internal EnhancedScrollerCellView prefab;
    }

    public class EnhancedScroller : MonoBehaviour
    {
        public IEnhancedScrollerDelegate Delegate { get; set; }
        /// <summary>How many cells the layout shows; the snapped one is in the middle.</summary>
        public int cellsInView = 7;
        public List<EnhancedScrollerCellView> activeCellViews = new List<EnhancedScrollerCellView>();
        public int snappedDataIndex;
        readonly List<EnhancedScrollerCellView> recycled = new List<EnhancedScrollerCellView>();

        /// <summary>Raised with the data index the scroller snapped to when a drag ends.</summary>
        public event Action<int> DragEndEvent;

        /// <summary>A recycled cell made from this prefab, or a new one under the scroller.</summary>
        public EnhancedScrollerCellView GetCellView(EnhancedScrollerCellView cellPrefab)
        {
            EnhancedScrollerCellView cell = recycled.Find(c => c != null && c.prefab == cellPrefab);
            if (cell != null) recycled.Remove(cell);
            else
            {
                cell = Instantiate(cellPrefab);
                cell.prefab = cellPrefab;
                cell.transform.SetParent(transform, false);
            }
            cell.gameObject.SetActive(true);
            return cell;
        }

        public void ReloadData() { Layout(); }
        public void RefreshActive() { Layout(); }

        public void JumpToDataIndex(int dataIndex)
        {
            snappedDataIndex = dataIndex;
            Layout();
        }

        /// <summary>Host side: a finger drag that ends snapped on this data index.</summary>
        public void Drag(int dataIndex)
        {
            JumpToDataIndex(dataIndex);
            DragEndEvent?.Invoke(dataIndex);
        }

        /// <summary>Asks the delegate again for every cell of a window that wraps around the data.</summary>
        void Layout()
        {
            foreach (EnhancedScrollerCellView cell in activeCellViews)
            {
                cell.gameObject.SetActive(false);
                recycled.Add(cell);
            }
            activeCellViews.Clear();
            int count = Delegate.GetNumberOfCells(this);
            for (int i = 0; i < cellsInView && count > 0; i++)
            {
                int dataIndex = ((snappedDataIndex - cellsInView / 2 + i) % count + count) % count;
                EnhancedScrollerCellView cell = Delegate.GetCellView(this, dataIndex, i);
                cell.dataIndex = dataIndex;
                activeCellViews.Add(cell);
            }
        }
    }
}
