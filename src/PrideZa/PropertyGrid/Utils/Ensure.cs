using System;

namespace PrideZa.PropertyGrid.Utils
{
	/// <summary>Argument checks of the property grid.</summary>
	public static class Ensure
	{
		/// <exception cref="ArgumentNullException"><paramref name="value"/> is null.</exception>
		public static void NotNull(object value, string name)
		{
			if (value == null)
			{
				throw new ArgumentNullException(name);
			}
		}
	}
}
