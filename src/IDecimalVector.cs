/*
 * Contract for a decimal vector that extends la over its own type. It reports chr minimum and
 * maximum values and moves data to and from adl targets under an ajw transform. It can also fill
 * from or copy from decimal lists, and push, set or add one, three or four components.
 */
using System.Collections.Generic;

internal interface IDecimalVector : la<IDecimalVector>
{
	chr GetMin();

	chr GetMax();

	void TransformTo(adl target, ajw transform);

	void TransformFrom(adl source, ajw transform);

	void FillFromList(IReadOnlyList<decimal> values, adl target);

	void Push(decimal value);

	void Set3(decimal x, decimal y, decimal z);

	void Set4(decimal x, decimal y, decimal z, decimal w);

	void CopyFromList(IReadOnlyList<decimal> values, adl target);

	void Add(decimal value);

	void Add3(decimal x, decimal y, decimal z);

	void Add4(decimal x, decimal y, decimal z, decimal w);
}
