using CI.DataModel;
using System.Collections.Generic;

namespace GALVENO.Results
{
	/// <summary>
	/// The model items selected for reading results; an entry may be empty (null).
	/// </summary>
	public class SelectionItemList
	{
		public IList<IModelItem> List { get; } = new List<IModelItem>();
	}
}
