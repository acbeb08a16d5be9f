using System;

namespace CnControls
{
	/// <summary>
	/// The axis in which the joystick allows movement.
	/// </summary>
	[Flags]
	public enum ControlMovementDirection
	{
		/// <summary>
		/// Movement in horizontal direction
		/// </summary>
		Horizontal = 1 << 0,

		/// <summary>
		/// Movement in vertical direction
		/// </summary>
		Vertical = 1 << 1,

		/// <summary>
		/// Movement in horizontal and vertical direction
		/// </summary>
		Both = Horizontal | Vertical
	}
}
