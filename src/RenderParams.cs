/*
 * Collects cnr origin, target and center fields, four aeg colors, and float radii, opacity, width
 * and height. Three private float fields follow the public ones. The struct is copied on
 * assignment like every other value here.
 */
using System.Diagnostics;

internal struct RenderParams
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public cnr Origin;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public cnr Target;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aeg Color0;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aeg Color1;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aeg Color2;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aeg Color3;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public cnr Center;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public float Radius0;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public float Radius1;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public float Opacity;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public float Width;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public float Height;

	/// <summary>
	/// Padding0 through Padding2 are private, so code outside this struct cannot set them, and they
	/// hold zero in a default value.
	/// </summary>
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private float Padding0;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private float Padding1;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	private float Padding2;
}
