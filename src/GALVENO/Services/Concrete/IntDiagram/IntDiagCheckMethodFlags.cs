using System;

namespace GALVENO.Services.Concrete.IntDiagram
{
	/// <summary>
	/// Methods of the interaction-diagram check; a check may combine several.
	/// </summary>
	[Flags]
	public enum IntDiagCheckMethodFlags
	{
		Dogonald = 1 << 0,
		Foglia = 1 << 1,
		FogliaXY = 1 << 2,
		Linear = 1 << 3,
		Parabola = 1 << 4,
		Hsu = 1 << 5,
		NonConvex = 1 << 6,
		AxisSequence = 1 << 7,
		IntDiag = 1 << 8,
		IntOneDiag = 1 << 9,
		Response = 1 << 10,
		SubResponse = 1 << 11,
		PointValue = 1 << 12,
		IntDiagPryz = 1 << 13,
		Bc = 1 << 14,
		ResponseBc = 1 << 15,
	}
}
