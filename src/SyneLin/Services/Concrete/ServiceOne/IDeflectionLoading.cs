namespace SyneLin.Services.Concrete.ServiceOne
{
	/// <summary>
	/// The long-term and total loads applied to RC design worksets (load cases on the CSC model).
	/// </summary>
	public interface IDeflectionLoading
	{
		IGeneratedLoadCases LongTermLoadCases { get; set; }

		IGeneratedLoadCases LongTermWithLossesLoadCases { get; set; }

		IGeneratedLoadCases TotalLoadCases { get; set; }
	}
}
