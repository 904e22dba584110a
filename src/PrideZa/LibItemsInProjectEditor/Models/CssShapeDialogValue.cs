using System.Collections.Generic;

namespace PrideZa.LibItemsInProjectEditor.Models
{
	/// <summary>
	/// A shape listed in the shape selector dialog: a table of stored sections (or the user's own
	/// sections), the sections it holds, where it comes from and whether the user marked it favourite.
	/// </summary>
	public class CssShapeDialogValue
	{
		/// <summary>Where the sections of the shape are stored.</summary>
		public enum Sources
		{
			/// <summary>A table of the section library.</summary>
			Library,

			/// <summary>The user's own sections.</summary>
			Custom,
		}

		public CssShapeDialogValue(string name, Sources source, IReadOnlyList<CssShapeDialogValue2> values, bool isFavorite)
		{
			this.Name = name;
			this.Source = source;
			this.Values = values;
			this.IsFavorite = isFavorite;
		}

		public string Name { get; }

		public Sources Source { get; }

		public IReadOnlyList<CssShapeDialogValue2> Values { get; }

		public bool IsFavorite { get; set; }
	}
}
