using CI.Connections.Data.Detailing;

namespace PrideZa.Connections.PresentationLogic.Detailing
{
	/// <summary>
	/// The clause of the design code a detailing check rests on, for the report's detailing messages;
	/// empty where the code gives none.
	/// </summary>
	public interface IDetailingCodeReference
	{
		string GetReference(IDetailingChecks detailingChecks, IDetailingCheck detailingCheck);
	}
}
