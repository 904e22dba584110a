namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Wrapper over one ConcreteBlockCheckResData row.
	/// </summary>
	public class ConcreteBlockCheckResDataWr : CheckResDataWr<ConcreteBlockCheckResData>
	{
		public ConcreteBlockCheckResDataWr(int id, ConcreteBlockCheckResData data) : base(id, data)
		{
		}
	}
}
