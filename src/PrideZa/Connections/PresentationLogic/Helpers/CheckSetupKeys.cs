/*
 * Holds string key constants for check-setup values, each prefixed with "CheckSetup.". The prefix
 * keeps ActualIdLoadCase distinct from the same-named key in DrawingSetupKeys, so the two classes'
 * constants are not interchangeable.
 */
namespace PrideZa.Connections.PresentationLogic.Helpers
{
    public static class CheckSetupKeys
    {
        public const string ActualIdLoadCase = "CheckSetup.ActualIdLoadCase";
        public const string ActualItemBucklingTable = "CheckSetup.ActualItemBucklingTable";
        public const string ActualItemTable = "CheckSetup.ActualItemTable";
        public const string ActualStiffness = "CheckSetup.ActualStiffness";
        public const string CurrentExtremCaseItemData = "CheckSetup.CurrentExtremCaseItemData";
        public const string SelectedTable = "CheckSetup.SelectedTable";
    }
}
