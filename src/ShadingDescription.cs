/*
 * Holds integer width and height with a cbk function, chy format, cii domain, cog matrix and aoh
 * owner. ShadingInfo reuses these types under other names: there Domain is cog, Matrix is aoh, and
 * cii appears as Extend.
 */
using System.Diagnostics;

internal struct ShadingDescription
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Width;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public int Height;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public cbk Function;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public chy Format;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public cii Domain;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public cog Matrix;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Owner;
}
