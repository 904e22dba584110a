/*
 * Bundles color, brush, pen, clip, mask and shader fields, all of type aoh, with a ceg transform
 * and a byw font. Six of the eight fields share the type aoh, while Transform and Font each have
 * their own type.
 */
using System.Diagnostics;

internal struct GraphicsState
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Color;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Brush;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Pen;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public ceg Transform;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public byw Font;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Clip;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Mask;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Shader;
}
