namespace PrideZa.Store.States
{
	/// <summary>The report settings of the connection project: the profiles of report settings and the one in use.</summary>
	public class ReportSettingsState
	{
	}
}
