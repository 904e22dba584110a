using System.Collections.Generic;
using CI.DataModel;
using SyneLin.OpenModel;

namespace StructuralModelTools.Creator
{
	/// <summary>
	/// The structural model objects created from the elements of an open model, by the open element
	/// they were created from, so a shared reference is converted once.
	/// </summary>
	public class ReferenceElementMap : Dictionary<OpenElementId, IModelItem>
	{
	}
}
