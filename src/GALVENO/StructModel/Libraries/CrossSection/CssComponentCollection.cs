using System.Collections;
using System.Collections.Generic;

namespace GALVENO.StructModel.Libraries.CrossSection
{
	/// <summary>
	/// The components of a cross-section, in order.
	/// </summary>
	public class CssComponentCollection : IEnumerable<ICssComponent>
	{
		private readonly List<ICssComponent> items = new List<ICssComponent>();

		/// <summary>
		/// The components.
		/// </summary>
		public IList<ICssComponent> Items
		{
			get { return items; }
		}

		public IEnumerator<ICssComponent> GetEnumerator()
		{
			return items.GetEnumerator();
		}

		IEnumerator IEnumerable.GetEnumerator()
		{
			return GetEnumerator();
		}
	}
}
