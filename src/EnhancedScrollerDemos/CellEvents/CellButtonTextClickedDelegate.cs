using UnityEngine;
using UnityEngine.UI;

namespace EnhancedScrollerDemos.CellEvents
{
	/// <summary>
	/// This delegate can be set by the container to receive notifications when
	/// a button has clicked in the cell.
	/// </summary>
	public delegate void CellButtonTextClickedDelegate(string value);
}
