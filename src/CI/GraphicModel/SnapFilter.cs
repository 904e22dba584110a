using System;

namespace CI.GraphicModel
{
	/// <summary>Which elements of a scene the pointer snaps to (flags).</summary>
	[Flags]
	public enum SnapFilter
	{
		None = 0,
	}
}
