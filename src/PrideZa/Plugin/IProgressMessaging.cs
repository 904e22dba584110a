namespace PrideZa.Plugin
{
	/// <summary>
	/// Reports the progress of a long import in stages.
	/// </summary>
	public interface IProgressMessaging
	{
		void InitProgressDialog();

		void CancelMessage();

		void SetStage(int stage, int stageMax, string name);

		/// <summary>Progress within the current stage, 0 to 1.</summary>
		void SetStageProgress(double percentage);
	}
}
