using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
	/// <summary>
	/// Delegate for sending a notification that the scrolling has changed
	/// </summary>
	public delegate void ScrollerScrollingChangedDelegate(EnhancedScroller scroller, bool scrolling);
}
