using UnityEngine;
using System.Collections.Generic;
using EnhancedUI.EnhancedScroller;

/// <summary>
/// Delegate of a garage item scroller: one ItemBuyButton cell per item of the current car's list,
/// loaded with its item. PaintItemControl and WheelItemControl name the list.
/// </summary>
public abstract class CarItemControl : MonoBehaviour, IEnhancedScrollerDelegate
{
    public EnhancedScroller scroller;
    public ItemBuyButton cellPrefab;

    protected abstract List<GameDataEditor.GDEItemData> Items { get; }
    protected abstract ItemBuyButton.ItemType Type { get; }
    protected abstract int NowIndex { get; }

    void Awake()
    {
        scroller.Delegate = this;
    }

    public int GetNumberOfCells(EnhancedScroller targetScroller)
    {
        return Items.Count;
    }

    public EnhancedScrollerCellView GetCellView(EnhancedScroller targetScroller, int dataIndex, int cellIndex)
    {
        ItemBuyButton cell = targetScroller.GetCellView(cellPrefab) as ItemBuyButton;
        cell.type = Type;
        cell.LoadData(Items[dataIndex]);
        return cell;
    }

    public void JumpTo(int index)
    {
        scroller.JumpToDataIndex(index);
    }

    /// <summary>
    /// Reloads the cells; with jumpToNow it also snaps to the car's current item.
    /// </summary>
    public void FreshView(bool jumpToNow)
    {
        if (jumpToNow)
        {
            JumpTo(NowIndex);
        }
        else
        {
            scroller.ReloadData();
        }
    }
}
