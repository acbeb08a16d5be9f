/*
 * Answers the scroller's questions from the garage singleton, so the cell count follows the garage
 * car list each time the scroller reloads; JumpTo and freshData pass straight through to the
 * scroller.
 */
using UnityEngine;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// Delegate of the garage's car scroller: one cell per garage car.
/// </summary>
public class BuyCarControl : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller scroller;
    public EnhancedScrollerCellView cellPrefab;

    void Awake()
    {
        scroller.Delegate = this;
    }

    public int GetNumberOfCells(EnhancedScroller targetScroller)
    {
        return Garage.GetSington().cars.Count;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller targetScroller, int dataIndex, int cellIndex)
    {
        // Every cell is the scroller's instance of cellPrefab as it comes; no data is set on it
        // here, whatever dataIndex is.
        return targetScroller.GetCellView(cellPrefab);
    }

    public void JumpTo(int index)
    {
        scroller.JumpToDataIndex(index);
    }

    public void freshData()
    {
        scroller.ReloadData();
    }
}
