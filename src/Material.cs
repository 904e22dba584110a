/*
 * Bundles an aeg color, float opacity and shininess, four mw fields for diffuse, specular,
 * emissive and ambient terms, and three cnr fields for position, direction and normal. The struct
 * is copied on assignment, so edits to a copy do not change the original.
 */
using System.Diagnostics;

internal struct Material
{
	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public aeg Color;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public float Opacity;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public float Shininess;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public mw Diffuse;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public mw Specular;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public mw Emissive;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public mw Ambient;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public cnr Position;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public cnr Direction;

	[DebuggerBrowsable(DebuggerBrowsableState.Never)]
	public cnr Normal;
}
