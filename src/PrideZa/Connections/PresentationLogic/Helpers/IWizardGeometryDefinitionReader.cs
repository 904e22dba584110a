/*
 * Declares asynchronous loading of the wizard's geometry definitions, the same
 * WizardGeometryDefinition type the geometry view model factory takes.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PrideZa.Connections.PresentationLogic.Dto;

namespace PrideZa.Connections.PresentationLogic.Helpers
{
    public interface IWizardGeometryDefinitionReader
    {
        Task<IEnumerable<WizardGeometryDefinition>> ReadAsync();
    }
}
