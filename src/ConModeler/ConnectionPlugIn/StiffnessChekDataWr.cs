namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one StiffnessChekData row.
	/// </summary>
	public class StiffnessChekDataWr : CheckResDataWr<StiffnessChekData>
	{
		public StiffnessChekDataWr(int id, StiffnessChekData data) : base(id, data)
		{
		}
	}
}
