/*
 * Holds a cbk function, cii extend, cog domain and aoh matrix, whose field types differ from
 * ShadingDescription's same-named fields.
 */
using System.Diagnostics;

internal struct ShadingInfo
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public cbk Function;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public cii Extend;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public cog Domain;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aoh Matrix;
}
