/*
 * Looks up names, numbers and arrays by integer key, each through a Try method with an out result.
 * The With variants also take a resolver from an int to an optional int. It also exposes the pages
 * as yu and a count.
 */
using System;
using System.Collections.Generic;

internal interface IPdfReader
{
	yu GetPages();

	bool TryGetName(int key, out bqb name);

	bool TryGetNameWith(int key, Func<int, int?> resolver, out bqb name);

	bool TryGetNumberWith(int key, Func<int, int?> resolver, out double value);

	bool TryGetNumber(int key, out double value);

	bool TryGetArray(int key, out IReadOnlyList<ph> items);

	bool TryGetArrayWith(int key, Func<int, int?> resolver, out IReadOnlyList<ph> items);

	int GetCount();
}
