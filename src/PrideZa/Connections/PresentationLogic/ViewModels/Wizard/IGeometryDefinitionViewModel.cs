using PrideZa.ConnectionChecks.Service;
using PrideZa.Connections.PresentationLogic.Helpers;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
    /// <summary>
    /// Interface for item of geometry definition collection.
    /// </summary>
    public interface IGeometryDefinitionViewModel : IWizardFilter
    {
        string Name { get; }
        
        byte[] Picture { get; }
        
        /// <summary>
        /// Description in tooltip
        /// </summary>
        string Tooltip { get; }
        
        /// <summary>
        /// Whether materials can be edited after selection of item
        /// </summary>
        bool MaterialsEditable { get; }

        /// <summary>
        /// AddConnectionGeometry
        /// </summary>
        IAddConnectionGeometry AddConnectionGeometry { get; }
    }

}
