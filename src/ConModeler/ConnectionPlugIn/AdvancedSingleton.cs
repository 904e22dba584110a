/*
 * Keeps one shared IsAdvanced flag in a single instance that Self() creates on its first call and
 * returns on every later call.
 */
namespace ConModeler.ConnectionPlugIn
{
	public class AdvancedSingleton
	{
		public bool IsAdvanced { get; set; }

		private AdvancedSingleton() { }

		private static AdvancedSingleton self;

		public static AdvancedSingleton Self()
		{
			if (self == null)
			{
				self = new AdvancedSingleton();
			}
			return self;
		}
	}
}
