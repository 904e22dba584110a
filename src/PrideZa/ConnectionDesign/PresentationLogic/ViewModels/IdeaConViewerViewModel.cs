/*
 * Lets a user pick one connection from a loaded project and shows it in a 3D scene. Assigning the
 * project refills the list of connection IDs and names and selects the first entry. Each selection
 * then builds a connection data model through the service and hands it to the scene for drawing.
 * The project must be assigned before any selection, because displaying needs it.
 */
using System.Collections.ObjectModel;
using PrideZa.ConnectionChecks.Models;
using PrideZa.ConnectionChecks.Service;
using PrideZa.NotificationBase.Vm;
using System;
using System.Collections.Generic;
using System.Linq;
using CI;

namespace PrideZa.ConnectionDesign.PresentationLogic.ViewModels
{
	public class IdeaConViewerViewModel
		: BindableBase
	{
		private readonly IConnectionDataModelService _connectionDataModelService;
		private Guid selectedProjectItem;
		private IIdeaProjectModel? ideaProjectModel;


		public IdeaConViewerViewModel(Scene3DViewModel scene3dViewModel, IConnectionDataModelService connectionDataModelService)
		{
			_connectionDataModelService = connectionDataModelService;

			ProjectItems = [];

			Scene3D = scene3dViewModel;
		}


		public ObservableCollection<KeyValuePair<Guid, string>> ProjectItems { get; }

		public Guid SelectedProjectItem
		{
			get => selectedProjectItem;
			set
			{
				SetProperty(ref selectedProjectItem, value);
				// Display runs on every assignment, even when the new value equals the current
				// one.
				Display(selectedProjectItem);
			}
		}

		public IIdeaProjectModel IdeaProjectModel
		{
			get => ideaProjectModel!;
			set
			{
				_ = value ?? throw new ArgumentNullException(nameof(value));

				ideaProjectModel = value;

				ProjectItems.Clear();

				// ToDictionary throws if two connections share the same ConnectionID.
				var dataDictionary = value.DataContract.Connections.ToDictionary(
					d => d.Value.Header.ConnectionID,
					d => d.Value.Header.Name);

				ProjectItems.AddRange(dataDictionary);

				// With no connections, FirstOrDefault gives a default pair, so the key is
				// Guid.Empty and Display is still called with it.
				SelectedProjectItem = ProjectItems.FirstOrDefault().Key;
			}
		}

		public Scene3DViewModel Scene3D { get; set; }

		private void Display(Guid key)
		{
			_ = ideaProjectModel ?? throw new ArgumentNullException(nameof(ideaProjectModel));

			var model = _connectionDataModelService.CreateConnectionDataModel(key, ideaProjectModel);
			Scene3D.SetModel(model);
		}
	}
}
