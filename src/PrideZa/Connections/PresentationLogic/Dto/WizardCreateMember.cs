using PrideZa.ConDesignProposer.Common;

namespace PrideZa.Connections.PresentationLogic.Dto
{
	/// <summary>
	/// A member a wizard tile creates; Direction and Pitch are its angles in plan and in elevation.
	/// </summary>
	public class WizardCreateMember
	{
		public ContinuityType ContinuityType { get; set; }

		public double Direction { get; set; }

		public double Pitch { get; set; }
	}
}
