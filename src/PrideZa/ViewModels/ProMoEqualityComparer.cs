/*
 * Compares product-module pairs by value, matching only when both parts are equal.
 */
using MainApi;
using System.Collections.Generic;

namespace PrideZa.ViewModels
{
	internal sealed class ProMoEqualityComparer : IEqualityComparer<ProMo>
	{
		public ProMoEqualityComparer()
		{
		}

		public bool Equals(ProMo x, ProMo y)
		{
			if (x.Product == y.Product)
			{
				return x.Module == y.Module;
			}
			return false;
		}

		public int GetHashCode(ProMo obj)
		{
			// Shifts the module hash left 16 bits before OR-ing, so the two parts mostly occupy
			// different bits.
			return obj.Product.GetHashCode() | (obj.Module.GetHashCode() << 16);
		}
	}
}
