/*
 * Picks the converter for an operation by its runtime type. Every converter gets the same member
 * id map and material provider, and only the end plate converter also gets the bolt assembly
 * provider. Because the map is shared by reference, members added to it after the factory is built
 * are still visible to converters created later.
 */
using SyneLin.WsLib;
using PrideZa.DataModel.Connection.Entities;
using System;
using System.Collections.Generic;

namespace PrideZa.DataModel.Connection.Converters.DataModel
{
    public class OperationConverterFactory
    {
        private readonly IDictionary<Guid, int> memberIdMap;
        private readonly IDataContractMaterialProvider materialProvider;
        private readonly IDataContractBoltAssemblyProvider boltAssemblyProvider;

        public OperationConverterFactory(
            IDictionary<Guid, int> memberIdMap, 
            IDataContractMaterialProvider materialProvider, 
            IDataContractBoltAssemblyProvider boltAssemblyProvider)
        {
            this.memberIdMap = memberIdMap;
            this.materialProvider = materialProvider;
            this.boltAssemblyProvider = boltAssemblyProvider;
        }

        /// <summary>
        /// The switch has no fallback arm, so any other Operation type throws
        /// SwitchExpressionException.
        /// </summary>
        public IOperationConverter Create(Operation operation)
            => operation switch
            {
                CutOperation cutOperation => new CutOperationConverter(cutOperation, memberIdMap, materialProvider),
                StiffenerOperation stiffenerOperation => new StiffenerOperationConverter(stiffenerOperation, memberIdMap, materialProvider),
                EndPlateOperation endPlateOperation => new EndPlateOperationConverter(endPlateOperation, memberIdMap, materialProvider, boltAssemblyProvider),
            };
    }
}
