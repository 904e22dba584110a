namespace PrideZa.Connections.PresentationLogic.Helpers
{
	/// <summary>
	/// Saves the wizard's filter and selection state and restores it in the next wizard.
	/// </summary>
	public interface IWizardStateManager : IWizardStateRestore, IWizardStateSave
	{
	}
}
