using CI.DataModel;

namespace GALVENO.Results
{
	/// <summary>
	/// Layout of a block of read values: values per section, sections, load cases, positions (dx)
	/// and phase, for the item they belong to.
	/// </summary>
	public class ResultsStoringInfo
	{
		public IModelItem ItemStruct;
		public int NumVal;
		public int NumSection;
		public int NumCase;
		public int NumDx;
		public int Phase;
		public int CountSteps;
		public int TotalSteps;
		public int StartStep;
		public int Multiplier;
	}
}
