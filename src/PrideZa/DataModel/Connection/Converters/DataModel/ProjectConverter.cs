/*
 * Rebuilds a project model from the entity Project. It starts an ISO data contract and takes the
 * material, cross-section, bolt assembly and pin libraries from the original model. It then
 * converts each connection's members and operations into numbered beams and op commands, and the
 * model manager wraps the finished contract. Member Guids are mapped to beam ids as members are
 * converted, and operations read that map through the converter factory, so members must be
 * converted before the operations that refer to them.
 */
using System;
using System.Collections.Generic;
using PrideZa.ConnectionChecks.Models;
using ConModeler.Data;
using PrideZa.DataModel.Connection.Entities;
using System.Diagnostics.CodeAnalysis;
using SyneLin.WsLibCssService;
using PrideZa.ConnectionChecks.IdeaProject.Services;
using PrideZa.ConnectionChecks.IdeaProject.Models;
using PrideZa.ConnectionChecks.Service;

namespace PrideZa.DataModel.Connection.Converters.DataModel;

public class ProjectConverter
{
    /// <summary>
    /// Supplies the libraries the new contract reuses; this class only reads it.
    /// </summary>
    private readonly IIdeaProjectModel originalModel;
    private readonly IDataContractCrossSectionProvider crossSectionProvider;
    private readonly IDataContractMaterialProvider materialProvider;
    private readonly IDataContractBoltAssemblyProvider boltAssemblyProvider;

    public ProjectConverter(
        IIdeaProjectModel originalModel,
        IDataContractCrossSectionProvider crossSectionProvider, 
        IDataContractMaterialProvider materialProvider, 
        IDataContractBoltAssemblyProvider boltAssemblyProvider)
    {
        this.originalModel = originalModel;
        this.crossSectionProvider = crossSectionProvider;
        this.materialProvider = materialProvider;
        this.boltAssemblyProvider = boltAssemblyProvider;
    }
    
    public IIdeaProjectModel Convert(Project newModel, IConnectionDataModelService connectionDataModelService)
    {
        var dataContract = ConDataContract.CreateDefault(CodeType.ISO);
        _ = dataContract ?? throw new ArgumentNullException(nameof(dataContract));

        dataContract.Material = originalModel.DataContract.Material;
        dataContract.CrossSection = originalModel.DataContract.CrossSection;
        dataContract.BoltAssembly = originalModel.DataContract.BoltAssembly;
        dataContract.Pin = originalModel.DataContract.Pin;

        // Ids start at 1 and run across the whole project rather than per connection. For example,
        // with two connections of 2 and 3 members, beams get ids 1–2 and 3–5, and op command ids
        // continue the same way.
        var connectionContractId = 1;
        var memberId = 1;
        var partId = 1;
        // Add throws ArgumentException if two members share a Guid, so member ids must be unique
        // across all connections.
        var memberIdMap = new Dictionary<Guid, int>();
        var operationConverterFactory = new OperationConverterFactory(memberIdMap, materialProvider, boltAssemblyProvider);
        
        foreach (var connection in newModel.Connections)
        {
            var connectionContract = ConnData.Default;
            connectionContract.Id = connectionContractId;
            connectionContract.Header.ConnectionID = connection.Id;
            connectionContract.Header.Name = connection.Name;
            connectionContract.Header.Description = connection.Description;

            foreach (var member in connection.Members)
            {
                var beamData = new MemberConverter(crossSectionProvider).Convert(member, memberId);
                memberIdMap.Add(member.Id, memberId);
                connectionContract.Beams.Add(memberId, beamData);
                memberId++;
            }

            foreach (var operation in connection.Operations)
            {
                // A connection's operations are converted after all of its members are mapped, so
                // they can refer to members of this or any earlier connection.
                var opCommandData = operationConverterFactory.Create(operation).Convert(partId);
                
                connectionContract.OpCommands.Add(partId, opCommandData);
                partId++;
            }

            dataContract.Connections.Add(connectionContractId, connectionContract);
            connectionContractId++;
        }
        
        var ideaProjectModelManager = new IdeaProjectModelManager(new IdeaProjectModelFactory());
        var newIdeaModel = ideaProjectModelManager.CreateModel(string.Empty, dataContract);
        return newIdeaModel;
    }
}
