using System.Collections.Generic;
using SyneLin.OpenModel.Message;

namespace PrideZa.Store.Helpers
{
	/// <summary>Two messages are equal when they tell the same: same number, object, property and value.</summary>
	public sealed class OpenMessageEqualityComparer : IEqualityComparer<OpenMessage>
	{
		public static readonly OpenMessageEqualityComparer Instance = new OpenMessageEqualityComparer();

		private OpenMessageEqualityComparer()
		{
		}

		public bool Equals(OpenMessage x, OpenMessage y)
		{
			if (ReferenceEquals(x, y))
			{
				return true;
			}
			if (x == null || y == null)
			{
				return false;
			}
			return x.Id == y.Id && x.OpenObjName == y.OpenObjName && x.PropertyName == y.PropertyName && x.Value == y.Value;
		}

		public int GetHashCode(OpenMessage obj)
		{
			if (obj == null)
			{
				return 0;
			}
			unchecked
			{
				int hash = obj.Id.GetHashCode();
				hash = hash * 31 + (obj.OpenObjName?.GetHashCode() ?? 0);
				hash = hash * 31 + (obj.PropertyName?.GetHashCode() ?? 0);
				return hash * 31 + (obj.Value?.GetHashCode() ?? 0);
			}
		}
	}
}
