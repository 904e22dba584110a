using System;

namespace PrideZa.Diagnostics
{
	/// <summary>Checks of conditions the code relies on.</summary>
	public static class Ensure
	{
		/// <exception cref="InvalidOperationException"><paramref name="condition"/> is false.</exception>
		public static void Assert(bool condition, string message)
		{
			if (!condition)
			{
				throw new InvalidOperationException(message);
			}
		}
	}
}
