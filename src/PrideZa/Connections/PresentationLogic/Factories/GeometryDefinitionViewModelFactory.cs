/*
 * Turns wizard geometry definitions into view models for the new-connection wizard's geometry
 * picker. Each entry carries a picture loaded through the picture factory from a path the path
 * manager resolves. Typology entries also get the shared proposal filter wrapper, a
 * geometry-creation object built from the definition and an optional translated tooltip. Typology
 * entries are bundled per grid cell into group view models, while three fixed entries cover all
 * geometries, timber and seismic.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Threading.Tasks;
using PrideZa.ConnectionChecks.Service;
using PrideZa.Connections.PresentationLogic.Dto;
using PrideZa.Connections.PresentationLogic.Helpers;
using PrideZa.Connections.PresentationLogic.ViewModels.Wizard;
using PrideZa.Connections.PresentationLogic.Properties;

namespace PrideZa.Connections.PresentationLogic.Factories
{
	internal class GeometryDefinitionViewModelFactory: IGeometryDefinitionViewModelFactory
	{
		private readonly IGeometryDefinitionPictureFactory pictureFactory;
		private readonly IWizardPathManager wizardPathManager;
		private readonly IProposalFilterWrapper proposalFilterWrapper;
		private readonly IAddConnectionGeometryFactory addConnectionGeometryFactory;

		public GeometryDefinitionViewModelFactory(IGeometryDefinitionPictureFactory pictureFactory, IWizardPathManager wizardPathManager, IProposalFilterWrapper proposalFilterWrapper, IAddConnectionGeometryFactory addConnectionGeometryFactory)
		{
			this.pictureFactory = pictureFactory;
			this.wizardPathManager = wizardPathManager;
			this.proposalFilterWrapper = proposalFilterWrapper;
			this.addConnectionGeometryFactory = addConnectionGeometryFactory;
		}

		/// <summary>
		/// Loads the picture from the path manager's fixed image path before building the view
		/// model; the same resource string fills both text arguments.
		/// </summary>
		public async Task<IGeometryDefinitionViewModel> CreateAllGeometriesAsync()
		{
			byte[] picture = await pictureFactory.GetPictureAsync(wizardPathManager.AllGeometriesImagePath);
			return new AllGeometriesViewModel(picture, Resources.AllGeometries, Resources.AllGeometries);
		}

		/// <summary>
		/// Of the predefined entries, only this one receives the code type view model, passed
		/// through unchanged.
		/// </summary>
		public async Task<IGeometryDefinitionViewModel> CreateAllSeismicAsync(ICodeTypeViewModel codeTypeViewModel)
		{
			byte[] picture = await pictureFactory.GetPictureAsync(wizardPathManager.AllSeismicImagePath);
			return new AllSeismicViewModel(picture, Resources.AllSeismic, Resources.Seismic, codeTypeViewModel);
		}

		public async Task<IGeometryDefinitionViewModel> CreateAllTimberAsync()
		{
			byte[] picture = await pictureFactory.GetPictureAsync(wizardPathManager.AllTimberImagePath);
			return new AllTimberViewModel(picture, Resources.AllTimber, Resources.Timber);
		}

		public async Task<IGeometryDefinitionViewModel> CreateForTypologyAsync(WizardGeometryDefinition geometryDefinition)
		{
			// The definition's picture path is expanded to a full path by the path manager before
			// the picture is loaded.
			byte[] picture = await pictureFactory.GetPictureAsync(wizardPathManager.ImageFullPath(geometryDefinition.PicturePath));
			IAddConnectionGeometry createGeometry = addConnectionGeometryFactory.Create(geometryDefinition.CreateGeometry);
			string tooltip = CreateTooltip(geometryDefinition.Tooltip);

			return new TypologyDefinitionViewModel(geometryDefinition.Name, proposalFilterWrapper, 
				geometryDefinition.FilterTypologies, picture, geometryDefinition.HasConcreteBlock, geometryDefinition.IgnoreInclination,
				createGeometry, tooltip);
		}

		public async Task<IGeometryDefinitionGroupViewModel> CreateForTypologyGroupAsync(IEnumerable<WizardGeometryDefinition> geometryDefinitions)
		{
			// Precondition: the sequence must hold at least one definition, because First throws
			// on empty input. The group name comes from that first definition's row and column, so
			// row 2, column 1 gives "2_1".
			var columnNum = geometryDefinitions.First();
			var name = $"{columnNum.Row}_{columnNum.Column}";
			// Task.WhenAll runs one creation per definition and waits for all of them; results
			// keep the input order, and any failed creation fails the whole group.
			IGeometryDefinitionViewModel[] geometryDefinitionViewModels = await Task.WhenAll(geometryDefinitions.Select(CreateForTypologyAsync));
			IGeometryDefinitionGroupViewModel geometryDefinitionGroupViewModel = new TypologyDefinitionGroupViewModel(name, geometryDefinitionViewModels.ToArray());
			return geometryDefinitionGroupViewModel;
		}

		/// <summary>
		/// A null tooltip stays null; any other text is used as a neutral-language key into the
		/// Wizard resources and returned translated.
		/// </summary>
		private string CreateTooltip(string tooltip)
		{
			if (tooltip == null)
			{
				return null;
			}

			return TranslationHelper.GetByNeutralStringAsKey(tooltip, Properties.Wizard.ResourceManager, nameof(Wizard));
		}
	}
}
