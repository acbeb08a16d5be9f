using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
	/// <summary>
	/// Delegate for sending a notification that the cell view will be recycled
	/// </summary>
	public delegate void CellViewWillRecycleDelegate(EnhancedScrollerCellView cellView);
}
