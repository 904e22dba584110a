using System;
using System.Collections.Generic;
using System.Linq;
using ConModeler.ConnectionPlugIn;
using ConModeler.Data;
using PrideZa.ConnectionChecks.Models;
using PrideZa.ConnectionChecks.Service;
using PrideZa.ConnectionDesign.PresentationLogic.ViewModels;
using PrideZa.Models.Connection;
using PrideZa.Public;
using Xunit;

namespace Tests.ConModeler
{
    public class ConViewerViewModelTests
    {
        private sealed class Project : IIdeaProjectModel
        {
            public ConDataContract DataContract { get; } = new ConDataContract();
        }

        private sealed class Model : IConnectionDataModel
        {
            public Guid Id { get; set; }
            public ConnectionDataContract DataContract => null;
        }

        // the connection-model service lies outside these parts; this one records the connections asked for
        private sealed class ModelService : IConnectionDataModelService
        {
            public readonly List<(Guid Id, IIdeaProjectModel Project)> Asked = new List<(Guid, IIdeaProjectModel)>();

            public IConnectionDataModel CreateConnectionDataModel(Guid connectionId, IIdeaProjectModel ideaProjectModel)
            {
                Asked.Add((connectionId, ideaProjectModel));
                return new Model { Id = connectionId };
            }

            public IConnectionDataModel CreateConnectionDataModel(Guid connectionId, ConnectionDataContract connectionData, IBlobStorage projectStorage) => throw new NotSupportedException();

            public IConnectionDataModel CreateConnectionDataModel(Guid connectionId, ConDataContract projectData, IBlobStorage projectStorage) => throw new NotSupportedException();
        }

        private static ConnData Connection(string name)
        {
            var data = ConnData.Default;
            data.Header.Name = name;
            return data;
        }

        // a new project lists its connections by id and name, selects the first and shows its model;
        // every selection shows the selected connection again
        [Fact]
        public void NewProjectListsConnectionsAndShowsTheFirst()
        {
            var project = new Project();
            var first = Connection("Knee");
            var second = Connection("Apex");
            project.DataContract.Connections.Add(1, first);
            project.DataContract.Connections.Add(2, second);
            var service = new ModelService();
            var vm = new IdeaConViewerViewModel(new Scene3DViewModel(null, null, null, null, null, null, null), service);

            vm.IdeaProjectModel = project;

            Assert.Equal(new[] { first.Header.ConnectionID, second.Header.ConnectionID }, vm.ProjectItems.Select(p => p.Key));
            Assert.Equal(new[] { "Knee", "Apex" }, vm.ProjectItems.Select(p => p.Value));
            Assert.Equal(first.Header.ConnectionID, vm.SelectedProjectItem);
            Assert.Equal(first.Header.ConnectionID, service.Asked.Single().Id);
            Assert.Same(project, service.Asked.Single().Project);

            vm.SelectedProjectItem = second.Header.ConnectionID;
            vm.SelectedProjectItem = second.Header.ConnectionID;
            Assert.Equal(new[] { second.Header.ConnectionID, second.Header.ConnectionID }, service.Asked.Skip(1).Select(a => a.Id));

            Assert.Throws<ArgumentNullException>(() => vm.IdeaProjectModel = null);
        }
    }
}
