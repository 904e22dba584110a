/*
 * Builds a cut operation entity from one operation command's indexed data record. Each property is
 * read from a fixed numeric slot, and the library's enumeration values are translated into the
 * model's own enums. The member map passed in at construction must already hold every beam the
 * command refers to, because the cut member and the cutting target are both looked up in it. The
 * material provider resolves weld materials. Convert therefore depends on all members of the
 * connection having been converted first.
 */
using System.Collections.Generic;

namespace PrideZa.DataModel.Connection.Converters.DataContract
{
    public class CutOperationConverter : IOperationConverter
    {
        private readonly ConModeler.ConnectionPlugIn.OpCommandData _opCommand;
        /// <summary>
        /// Maps beam id to member and is only read here. A member-slot id that is absent from the
        /// map makes the indexer throw KeyNotFoundException instead of yielding null.
        /// </summary>
        private readonly IDictionary<int, Entities.Member> _memberMap;
        private readonly IModelMaterialProvider _materialProvider;

        public CutOperationConverter(ConModeler.ConnectionPlugIn.OpCommandData opCommand, IDictionary<int, Entities.Member> memberMap, IModelMaterialProvider materialProvider)
        {
            _opCommand = opCommand;
            _memberMap = memberMap;
            _materialProvider = materialProvider;
        }

        /// <summary>
        /// Every property is read in one object initializer, so any failing slot read or enum
        /// conversion aborts the call and no partly filled operation is returned. Web welds are
        /// read straight from the whole record, while flange welds come from the weld object stored
        /// in slot 0xC.
        /// </summary>
        public Entities.Operation Convert()
        {
            SyneLin.WsLib.LibItemData data = _opCommand.Data;
            var operation = new Entities.CutOperation()
            {
                Name = _opCommand.Name,
                IsActive = _opCommand.IsActive,
                Member = _memberMap[data.ReadObject<ConModeler.ConnectionPlugIn.SelectOpCmdProp>(2).ActualId],
                CutBy = OperationTargetHelper.FromComposite(data.ReadObject<ConModeler.ConnectionPlugIn.SelectOpCmdWithFilterSwitchProp>(0xF), _memberMap),
                CuttingMethod = ConvertCuttingMethod(data.ReadEnum<SyneLin.Connections.Data.CutMethod>(0xE, SyneLin.WsLib.TypeValue.Enum)),
                ExtendMember = data.ReadBool(0x13),
                CuttingPlane = ConvertCuttingPlane(data.ReadEnum<SyneLin.Connections.Data.DistanceComparison>(7, SyneLin.WsLib.TypeValue.Enum)),
                Direction = ConvertDirection(data.ReadEnum<SyneLin.Connections.Data.CutOrientation>(8, SyneLin.WsLib.TypeValue.Enum)),
                Offset = data.ReadDouble(3),
                WebsWeld = WeldDataConverter.ConvertFromLibData(data, _materialProvider),
                FlangesWeld = WeldDataConverter.ConvertFromObject(data.ReadObject<ConModeler.ConnectionPlugIn.WeldDataCmdProp>(0xC), _materialProvider)
            };
            return operation;
        }

        /// <summary>
        /// Maps the four supported cut methods one to one. Any other library value throws
        /// SwitchExpressionException carrying the parameter name, so a new library method needs its
        /// own arm here.
        /// </summary>
        private static Enums.CuttingMethod ConvertCuttingMethod (SyneLin.Connections.Data.CutMethod cutMethod)
        {
            return cutMethod switch
            {
                SyneLin.Connections.Data.CutMethod.m_cm_Radial => Enums.CuttingMethod.Radial,
                SyneLin.Connections.Data.CutMethod.m_cm_Plasma => Enums.CuttingMethod.Plasma,
                SyneLin.Connections.Data.CutMethod.m_cm_AutogenicCut => Enums.CuttingMethod.Autogen,
                SyneLin.Connections.Data.CutMethod.m_cm_Mitre => Enums.CuttingMethod.Mitre,
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(cutMethod)),
            };
        }

        /// <summary>
        /// Accepts only horizontal and vertical orientations; any other value throws.
        /// </summary>
        private static Enums.CuttingDirection ConvertDirection (SyneLin.Connections.Data.CutOrientation cutOrientation)
        {
            return cutOrientation switch
            {
                SyneLin.Connections.Data.CutOrientation.m_cm_Horizontal => Enums.CuttingDirection.Horizontal,
                SyneLin.Connections.Data.CutOrientation.m_cm_Vertical => Enums.CuttingDirection.Vertical,
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(cutOrientation)),
            };
        }

        /// <summary>
        /// Maps left and right directly; any other comparison value throws.
        /// </summary>
        private static Enums.CuttingPlane ConvertCuttingPlane (SyneLin.Connections.Data.DistanceComparison distanceComparison)
        {
            return distanceComparison switch
            {
                SyneLin.Connections.Data.DistanceComparison.m_dc_Left => Enums.CuttingPlane.Left,
                SyneLin.Connections.Data.DistanceComparison.m_dc_Right => Enums.CuttingPlane.Right,
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(distanceComparison)),
            };
        }
    }
}
