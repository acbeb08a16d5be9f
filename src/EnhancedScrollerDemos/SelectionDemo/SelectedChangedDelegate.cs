using UnityEngine;
using UnityEngine.UI;

namespace EnhancedScrollerDemos.SelectionDemo
{
	/// <summary>
	/// This delegate that can be set by the scroller controller to receive
	/// notifications when a cell is either selected or no longer selected.
	/// </summary>
	public delegate void SelectedChangedDelegate(bool val);
}
