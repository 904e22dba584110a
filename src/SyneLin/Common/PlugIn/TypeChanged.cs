/*
 * Flags describing a data change; values combine bitwise, so Save|RefreshUI is 5.
 */
using System;

namespace SyneLin.Common.PlugIn;

[Flags]
public enum TypeChanged
{
	/// <summary>
	/// Any is zero and sets no bit, so HasFlag(Any) is true for every value.
	/// </summary>
	Any = 0,
	Save = 1,
	Recalculate = 2,
	RefreshUI = 4,
	Special = 8
}
