using System.Reflection;

namespace ConModeler.DataProviderService
{
	/// <summary>
	/// Copies the values of one result object into another of the same type.
	/// </summary>
	public static class PropertyCopyExtensions
	{
		/// <summary>
		/// Sets every public read/write property of <paramref name="to"/> to the value it has on <paramref name="from"/>;
		/// references (lists, nested objects) are shared, not duplicated.
		/// </summary>
		public static void CopyPropertiesFrom<T>(this T to, T from) where T : class
		{
			foreach (PropertyInfo property in typeof(T).GetProperties(BindingFlags.Public | BindingFlags.Instance))
			{
				if (property.CanRead && property.CanWrite && property.GetIndexParameters().Length == 0)
				{
					property.SetValue(to, property.GetValue(from));
				}
			}
		}
	}
}
