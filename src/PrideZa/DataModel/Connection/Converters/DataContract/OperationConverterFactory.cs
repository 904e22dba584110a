/*
 * Chooses the converter for an operation command by its command id. Every converter receives the
 * same member map and providers, so all operations of a connection resolve against one set of
 * members.
 */
using System.Collections.Generic;

namespace PrideZa.DataModel.Connection.Converters.DataContract
{
    public class OperationConverterFactory
    {
        private readonly IDictionary<int, Entities.Member> _memberMap;
        private readonly IModelMaterialProvider _materialProvider;
        private readonly IModelBoltAssemblyProvider _boltAssemblyProvider;

        public OperationConverterFactory(IDictionary<int, Entities.Member> memberMap, IModelMaterialProvider materialProvider, IModelBoltAssemblyProvider boltAssemblyProvider)
        {
            _memberMap = memberMap;
            _materialProvider = materialProvider;
            _boltAssemblyProvider = boltAssemblyProvider;
        }

        /// <summary>
        /// The command id is compared in its string form against three fixed values. A command with
        /// any other id throws SwitchExpressionException naming the command, and this propagates
        /// out of the caller's conversion.
        /// </summary>
        public IOperationConverter Create(ConModeler.ConnectionPlugIn.OpCommandData opCommand)
        {
            return opCommand.CommandId.ToString() switch
            {
                "cd80db2a-c88f-453d-b037-fa1330f4207f" => new CutOperationConverter(opCommand, _memberMap, _materialProvider),
                "6dcb734a-a964-4a82-94b7-1e80b7431d46" => new StiffenerOperationConverter(opCommand, _memberMap, _materialProvider),
                "e34a6399-a8cc-41d6-beeb-bbaaa2a81f6f" => new EndPlateOperationConverter(opCommand, _memberMap, _materialProvider, _boltAssemblyProvider),
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException($"Unsupported command name {opCommand.Name} id {opCommand.CommandId}")
            };
        }
    }
}
