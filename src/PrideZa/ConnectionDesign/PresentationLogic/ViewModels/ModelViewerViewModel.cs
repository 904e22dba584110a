/*
 * Converts a project from its data-contract form into a data-model Project and back again.
 * ConvertAsync stores the input, creates one LibraryDataMock and converts the project. It then
 * sets SerializedModel to the connection names. ConvertBackAsync reuses the stored input, the mock
 * and the converted project, so ConvertAsync has to run first. Both do their work synchronously
 * and return completed tasks.
 */
using PrideZa.ConnectionChecks.Models;
using PrideZa.ConnectionChecks.Service;
using PrideZa.DataModel.Connection.Converters;
using PrideZa.DataModel.Connection.Entities;
using PrideZa.NotificationBase.Vm;
using System;
using System.Linq;
using System.Threading.Tasks;
using DataContractProjectConverter = PrideZa.DataModel.Connection.Converters.DataContract.ProjectConverter;
using DataModelProjectConverter = PrideZa.DataModel.Connection.Converters.DataModel.ProjectConverter;

namespace PrideZa.ConnectionDesign.PresentationLogic.ViewModels
{
	public class ModelViewerViewModel : BindableBase
	{
		private readonly IConnectionDataModelService _connectionDataModelService;
		private IIdeaProjectModel? currentModel;
		private LibraryDataMock? libraryDataMock;
		private string? serializedModel;

		public ModelViewerViewModel(IConnectionDataModelService connectionDataModelService)
		{
			_connectionDataModelService = connectionDataModelService;
		}

		public string? SerializedModel
		{
			get => serializedModel;
			set => SetProperty(ref serializedModel, value);
		}

		public Project? ConvertedModel { get; private set; }

		public Task ConvertAsync(IIdeaProjectModel inputModel)
		{
			currentModel = inputModel;

			// A new mock on each conversion replaces the one the previous reverse conversion would
			// have used.
			libraryDataMock = new();

			// The same mock instance fills all three library arguments.
			var converter = new DataContractProjectConverter(libraryDataMock, libraryDataMock, libraryDataMock);

			ConvertedModel = converter.Convert(inputModel, _connectionDataModelService);

			// For connections named A and B this gives "A + B"; with no connections it is an empty
			// string.
			SerializedModel = string.Join(" + ", ConvertedModel.Connections.Select(c => c.Name));

			return Task.CompletedTask;
		}

		public Task<IIdeaProjectModel?> ConvertBackAsync()
		{
			// Each check throws ArgumentNullException when ConvertAsync has not run yet.
			_ = currentModel ?? throw new ArgumentNullException(nameof(currentModel));
			_ = ConvertedModel ?? throw new ArgumentNullException(nameof(ConvertedModel));
			_ = libraryDataMock ?? throw new ArgumentNullException(nameof(libraryDataMock));

			var converter = new DataModelProjectConverter(currentModel, libraryDataMock, libraryDataMock, libraryDataMock);

			var result = converter.Convert(ConvertedModel, _connectionDataModelService);

			return Task.FromResult<IIdeaProjectModel?>(result);
		}
	}
}
