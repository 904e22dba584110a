using System.Reflection;

namespace PrideZa.SMemberModel
{
	/// <summary>Copies of model items, so a change to the copy leaves the stored item as it was.</summary>
	public static class ModelItemHelper
	{
		private static readonly MethodInfo MemberwiseCloneMethod =
			typeof(object).GetMethod("MemberwiseClone", BindingFlags.NonPublic | BindingFlags.Instance);

		/// <summary>A new item of the same type with the same field values (references are shared).</summary>
		public static T CreateShallowCopy<T>(T item)
		{
			if (item == null)
			{
				return default(T);
			}
			return (T)MemberwiseCloneMethod.Invoke(item, null);
		}
	}
}
