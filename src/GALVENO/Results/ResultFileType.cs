/*
 * Combinable bit flags; All (511) is the OR of all nine values.
 */
using System;

namespace GALVENO.Results
{
	[Flags]
	public enum ResultFileType : int
	{
		S01 = 1,
		S02 = 2,
		S03 = 4,
		S04 = 8,
		S05 = 16,
		S06 = 32,
		S07 = 64,
		S08 = 128,
		S99 = 256,
		All = 511,
	}
}
