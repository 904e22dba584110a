/*
 * Builds the library command data for a cut operation. A CutBeamLibCmd2 defines the empty data
 * layout, and the cut's member, cut-by target, method, plane, direction, offset and welds are then
 * written into it under numbered keys. The member id map, given at construction, turns each member
 * Guid into the integer id the library uses. Each call to Convert builds a new OpCommandData for
 * the given operation id.
 */
using System;
using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using PrideZa.DataModel.Connection.Enums;
using PrideZa.DataModel.Connection.Entities;

namespace PrideZa.DataModel.Connection.Converters.DataModel
{
    public class CutOperationConverter : IOperationConverter
    {
        private CutOperation cutOperation;

        /// <summary>
        /// Every non-null member the cut refers to must be a key here, or the lookup fails.
        /// </summary>
        private IDictionary<Guid, int> memberIdMap;

        private IDataContractMaterialProvider materialProvider;

        public CutOperationConverter(CutOperation cutOperation, IDictionary<Guid, int> memberIdMap, IDataContractMaterialProvider materialProvider)
        {
            this.cutOperation = cutOperation;
            this.memberIdMap = memberIdMap;
            this.materialProvider = materialProvider;
        }

        public OpCommandData Convert(int operationId)
        {
            // CreateMyDefine must run before InitData is read, because it is the call that lays
            // out the data that the writes below fill.
            var cutBeamLibCmd = new CutBeamLibCmd2(new EmptyContextProvider());

            var emptyLibItem = LibItemDefine.Empty;
            cutBeamLibCmd.CreateMyDefine(emptyLibItem);

            var opCommandData = new OpCommandData
            {
                Id = operationId,
                Data = emptyLibItem.InitData,
                CommandId = ConnectionCmdTypes.CutBeamCommand2Guid,
                Name = cutOperation.Name,
                IsActive = cutOperation.IsActive
            };

            // A cut with no member gets id 0 rather than a map lookup.
            opCommandData.Data.WriteObject(2, new SelectOpCmdProp { ActualId = cutOperation.Member == null ? 0 : memberIdMap[cutOperation.Member.Id] });
            // The cut-by target is written as a composite target, unlike the single member at key
            // 2.
            opCommandData.Data.WriteObject(15, OperationTargetHelper.ToComposite(cutOperation.CutBy, memberIdMap));
            opCommandData.Data.WriteEnum(14, ConvertCuttingMethod(cutOperation.CuttingMethod));
            opCommandData.Data.WriteBool(19, cutOperation.ExtendMember);
            opCommandData.Data.WriteEnum(7, ConvertCuttingPlane(cutOperation.CuttingPlane));
            opCommandData.Data.WriteEnum(8, ConvertDirection(cutOperation.Direction));
            opCommandData.Data.WriteDouble(3, cutOperation.Offset);
            // The webs weld is spread directly into the data, while the flanges weld below is
            // stored as one object under key 12.
            WeldDataConverter.ConvertToLibData(cutOperation.WebsWeld, opCommandData.Data, materialProvider);
            opCommandData.Data.WriteObject(12, WeldDataConverter.ConvertToObject(cutOperation.FlangesWeld, materialProvider));

            return opCommandData;
        }
        /// <summary>
        /// Unlike the other mappers this one is public, and Unknown passes through as
        /// CutMethod.Unknown instead of throwing.
        /// </summary>
        public static CutMethod ConvertCuttingMethod(CuttingMethod cuttingMethod)
        {
            return cuttingMethod switch
            {
                CuttingMethod.Cope => CutMethod.Cope,
                CuttingMethod.NotchedEndCope => CutMethod.NotchedEndCope,
                CuttingMethod.Unknown => CutMethod.Unknown,
                CuttingMethod.RectangularContouringCut => CutMethod.RectangularContouringCut,
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(cuttingMethod)),
            };
        }

        /// <summary>
        /// Above maps to in_beam_direction and Below to against_beam_direction; any other value
        /// throws SwitchExpressionException.
        /// </summary>
        private static CutOrientation ConvertDirection(CuttingDirection cuttingDirection)
        {
            return cuttingDirection switch
            {
                CuttingDirection.Above => CutOrientation.in_beam_direction,
                CuttingDirection.Below => CutOrientation.against_beam_direction,
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(cuttingDirection)),
            };
        }

        /// <summary>
        /// PositiveSection gives Positive and NegativeSection gives Negative; any other plane
        /// throws.
        /// </summary>
        private static DistanceComparison ConvertCuttingPlane(CuttingPlane cuttingPlane)
        {
            return cuttingPlane switch
            {
                CuttingPlane.PositiveSection => DistanceComparison.Positive,
                CuttingPlane.NegativeSection => DistanceComparison.Negative,
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(cuttingPlane)),
            };
        }
    }
}
