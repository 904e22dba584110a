namespace PrideZa.Store.States
{
	/// <summary>The report settings of the connection project: the profiles of report settings and the one in use.</summary>
	public class ReportSettingsState
	{
		/// <summary>Id of the profile of report settings in use.</summary>
		public int SelectedProfileId { get; set; }

		/// <summary>A copy to change, so the state it was taken from stays as it was.</summary>
		public ReportSettingsState Clone()
		{
			return (ReportSettingsState)MemberwiseClone();
		}
	}
}
