namespace PrideZa.ConnectionBasicTypes
{
	/// <summary>
	/// Fields common to every check result (see ConModeler.ConnectionPlugIn.BaseCheckResData).
	/// </summary>
	public interface IBaseCheckResData
	{
		int Id { get; set; }

		string Name { get; set; }

		bool CheckStatus { get; set; }

		bool LimitCheckStatus { get; set; }

		int LoadCaseId { get; set; }

		string LoadCase { get; set; }

		double MaxUnityCheck { get; set; }

		string Form { get; set; }
	}
}
