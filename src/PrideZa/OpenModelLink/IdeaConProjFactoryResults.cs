/*
 * Copies analysis results into a data contract. A single ConProjFactory built from the service
 * input receives each connection with the given topology, import settings that export every linear
 * combination, and the descriptor's beam id map.
 */
using SyneLin.BimToConnections.Service;
using SyneLin.Connections.Model;
using SyneLin.Connections.Topology;
using ConModeler.Data;
using GALVENO.Services.Common;
using SyneLin.Connections.Data;
using SyneLin.OpenModel.Connection;
using SyneLin.Connections;
using SyneLin.Connections.Data.Weld;
using SyneLin.Connections.Commands;
using SyneLin.OpenModel;
using System;

namespace PrideZa.OpenModelLink
{
    internal class IdeaConProjFactoryResults : IDisposable
    {
        internal IdeaConProjFactoryResults()
        {
        }

        internal void FillDataContract(ConDataContract conDataContract, IServiceInputParam serviceInputParam, IConnectionModel model, IConnectionTopology topo,ConnectionDescriptor descData = null)
        {
            ConnectionTopologyFactory top = new ConnectionTopologyFactory();
            ConProjFactory conProjFactory = new ConProjFactory(serviceInputParam);

            IdeaConImportSettings importSettings = new IdeaConImportSettings
            {
                ExportAllLinearCombination = true
            };


            // Each connection's results are added by the same factory, and descData.BeamIdMap is
            // read on every pass.
            foreach (var item in conDataContract.Connections)
            {
                conProjFactory.AddResults(item.Value, topo, null, importSettings, descData.BeamIdMap);
            }
        }

        /// <summary>
        /// Holds nothing to release, so Dispose only suppresses finalization.
        /// </summary>
        public void Dispose()
        {
            GC.SuppressFinalize(this);
        }
    }

}
