using EnhancedUI.EnhancedScroller;
using UnityEngine;
using UnityEngine.UI;

namespace EnhancedScrollerDemos.SelectionDemo
{
	/// <summary>
	/// This delegate that can be set by the scroller controller to receive
	/// notifications when the selection is toggled.
	/// </summary>
	public delegate void SelectedDelegate(EnhancedScrollerCellView cellView);
}
