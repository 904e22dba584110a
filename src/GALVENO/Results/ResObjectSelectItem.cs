using CI.DataModel;

namespace GALVENO.Results
{
	/// <summary>
	/// One piece of a selected model item as the solver files know it: its index in the solver,
	/// physical type and length.
	/// </summary>
	public class ResObjectSelectItem
	{
		public ResObjectSelectItem(IModelItem item)
		{
			ModelItem = item;
		}

		public IModelItem ModelItem { get; }

		public int ElemId { get; set; }

		public int InxInSolver { get; set; }

		public int IdPhysicalType1D { get; set; }

		public double LengthElem { get; set; }

		public IModelItem MasterItem { get; set; }

		public int ItemId { get; set; }

		public int OwnerId { get; set; }

		public int SectionIndex { get; set; }

		public double Position { get; set; }
	}
}
