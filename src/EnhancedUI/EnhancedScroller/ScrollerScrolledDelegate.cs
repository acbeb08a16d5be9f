using UnityEngine;
using UnityEngine.UI;

namespace EnhancedUI.EnhancedScroller
{
	/// <summary>
	/// Delegate for sending a notification that the scroller has scrolled
	/// </summary>
	public delegate void ScrollerScrolledDelegate(EnhancedScroller scroller, Vector2 val, float scrollPosition);
}
