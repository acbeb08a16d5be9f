using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
	/// <summary>
	/// Delegate for sending a notification that the scroller has snapped to a cell
	/// </summary>
	public delegate void ScrollerSnappedDelegate(EnhancedScroller scroller, int cellIndex, int dataIndex);
}
