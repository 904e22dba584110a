/*
 * Converts each connection of a project model into a new connection entity with its members and
 * operations, then wraps all of them in a project. For every connection id, a fresh per-connection
 * data model is requested from the service and a fresh member converter is created, so beam ids
 * are resolved only within their own connection. Analysis type and design code are set to fixed
 * values, not read from the source.
 */
using PrideZa.Common;
using PrideZa.DataModel.Collections;
using PrideZa.DataModel.Connection.Entities;
using PrideZa.DataModel.Connection.Enums;
using PrideZa.DataModel.Materials;
using PrideZa.DataModel.Sections;
using PrideZa.DataModel.Sections.CrossSections;
using System.Collections.Generic;
using System.Linq;
using Member = PrideZa.DataModel.Connection.Entities.Member;

namespace PrideZa.DataModel.Connection.Converters.DataContract
{
    public class ProjectConverter
    {
        private readonly IModelCrossSectionProvider _crossSectionProvider;
        private readonly IModelMaterialProvider _materialProvider;
        private readonly IModelBoltAssemblyProvider _boltAssemblyProvider;

        public ProjectConverter(IModelCrossSectionProvider crossSectionProvider, IModelMaterialProvider materialProvider, IModelBoltAssemblyProvider boltAssemblyProvider)
        {
            _crossSectionProvider = crossSectionProvider;
            _materialProvider = materialProvider;
            _boltAssemblyProvider = boltAssemblyProvider;
        }

        public Entities.Project Convert(ConnectionChecks.Models.IIdeaProjectModel oldModel, ConnectionChecks.Service.IConnectionDataModelService connectionDataModelService)
        {
            var conIds = oldModel.DataContract.Connections.Values.Select(c => c.Header.ConnectionID);

            var connections = new List<Entities.Connection>();
            foreach (var conId in conIds)
            {
                // A new converter per connection keeps beam ids of different connections from
                // colliding in one map.
                var memberConverter = new MemberConverter();
                var newModel = connectionDataModelService.CreateConnectionDataModel(conId, oldModel);
                // ToList forces every beam to be converted here, filling MemberMap before any
                // operation converter reads it. Without it, the lazy Select would run only when
                // the members are enumerated later.
                var members = newModel.DataContract.Beams.Values.Select(
                    (beamData) => memberConverter.Convert(beamData, _crossSectionProvider)).ToList();

                var operationConverterFactory = new OperationConverterFactory(memberConverter.MemberMap, _materialProvider, _boltAssemblyProvider);
                // Commands are converted in ascending id order. The first unsupported command or
                // failed read stops conversion of the whole project.
                var operations = newModel.DataContract.OpCommands.Values.OrderBy(
                                    (c) => c.Id)
                                .Select(
                                    (opCommand) => operationConverterFactory.Create(opCommand))
                                .Select(
                                    (c) => c.Convert())
                                .ToList();

                connections.Add(new PrideZa.DataModel.Connection.Entities.Connection()
                {
                    Id = newModel.Id, // Id differs from the connection Guid
                    Name = newModel.DataContract.HeaderData.Name,
                    Description = newModel.DataContract.HeaderData.Description,
                    Members = EntityList.CreateRange(members),
                    Operations = EntityList.CreateRange(operations),
                    AnalysisType = AnalysisType.StressStrain,
                    DesignCode = PrideZa.DataModel.Common.Enums.DesignCode.None
                });
            }

            return new PrideZa.DataModel.Connection.Entities.Project
            {
                Connections = connections.ToEntityList(),
                Name = string.Empty
            };
        }
    }
}
