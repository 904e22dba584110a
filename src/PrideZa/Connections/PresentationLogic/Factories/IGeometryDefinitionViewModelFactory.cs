/*
 * Declares asynchronous creation of wizard geometry-definition view models. It can build a group
 * from several WizardGeometryDefinition entries, a single option from one entry, and three
 * catch-all options. Of those three, only the seismic one also receives an ICodeTypeViewModel,
 * which exposes the new item's design code.
 */
using System.Collections.Generic;
using System.Threading.Tasks;
using PrideZa.Connections.PresentationLogic.Dto;
using PrideZa.Connections.PresentationLogic.ViewModels.Wizard;

namespace PrideZa.Connections.PresentationLogic.Factories
{
    public interface IGeometryDefinitionViewModelFactory
    {
        Task<IGeometryDefinitionGroupViewModel> CreateForTypologyGroupAsync(
            IEnumerable<WizardGeometryDefinition> geometryDefinitions);

        Task<IGeometryDefinitionViewModel> CreateForTypologyAsync(WizardGeometryDefinition geometryDefinition);

        Task<IGeometryDefinitionViewModel> CreateAllGeometriesAsync();

        Task<IGeometryDefinitionViewModel> CreateAllSeismicAsync(ICodeTypeViewModel codeTypeViewModel);

        Task<IGeometryDefinitionViewModel> CreateAllTimberAsync();
    }
}
