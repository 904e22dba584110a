namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Makes the weld presentation of the analysis model of one connection.
	/// </summary>
	public interface IConItemWeldPresentationFactory
	{
		IConItemWeldPresentation Create(IConItemFEM conItemFem);
	}
}
