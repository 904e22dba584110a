/*
 * Builds an end plate operation entity from one operation command's indexed data record. Unlike
 * the cut converter, it tolerates unknown member ids: both connected members go through a lookup
 * that yields null instead of throwing. Plate material and thickness, the bolt grid and the three
 * weld groups are handed to shared converters. These receive the same record, or sub-objects read
 * from it, together with the material and bolt assembly providers given at construction. The
 * related-to target is resolved in simple form, where a zero id means no target.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.WsLibCssService;
using PrideZa.DataModel.Connection.Entities;
using System;
using System.Collections.Generic;

namespace PrideZa.DataModel.Connection.Converters.DataContract
{
    public class EndPlateOperationConverter : IOperationConverter
    {
        private readonly OpCommandData _opCommand;
        private readonly IDictionary<int, Entities.Member> _memberMap;
        private readonly IModelMaterialProvider _materialProvider;
        /// <summary>
        /// Used only for the bolt grid. The factory builds the cut and stiffener converters without
        /// it.
        /// </summary>
        private readonly IModelBoltAssemblyProvider _boltAssemblyProvider;

        public EndPlateOperationConverter(OpCommandData opCommand, IDictionary<int, Entities.Member> memberMap, IModelMaterialProvider materialProvider, IModelBoltAssemblyProvider boltAssemblyProvider)
        {
            _opCommand = opCommand;
            _memberMap = memberMap;
            _materialProvider = materialProvider;
            _boltAssemblyProvider = boltAssemblyProvider;
        }

        /// <summary>
        /// The plate extents come from four neighbouring slots: top from 0xFB, bottom from 0xFC,
        /// left from 0xFD and right from 0xFE. Swapping two of these slot numbers would silently
        /// swap plate sides. The connection type and the origin of dimensions go through switches
        /// that throw on unmapped values.
        /// </summary>
        public Entities.Operation Convert()
        {
            SyneLin.WsLib.LibItemData data = _opCommand.Data;
            var operation = new Entities.EndPlateOperation()
            {
                Name = _opCommand.Name,
                IsActive = _opCommand.IsActive,
                Member1 = GetMemberOrNull(data.ReadObject<SelectOpCmdProp>(1).ActualId),
                Member2 = GetMemberOrNull(data.ReadObject<SelectOpCmdProp>(2).ActualId),
                RelatedTo = OperationTargetHelper.FromSimple(data.ReadObject<SelectOpCmdWithFilterSwitchProp>(0x13), _memberMap),
                PlateData = PlateDataConverter.ConvertFromLibData(data, _materialProvider),
                ConnectionType = ConvertConnectionType(data.ReadEnum<SyneLin.Connections.Data.ConnectionType>(0x100, SyneLin.WsLib.TypeValue.Enum)),
                OriginDimensions = ConvertOriginDimensions(data.ReadEnum<SyneLin.Connections.Data.PlateSizeMethodTypes>(0xFF, SyneLin.WsLib.TypeValue.Enum)),
                Top = data.ReadDouble(0xFB),
                Left = data.ReadDouble(0xFD),
                Bottom = data.ReadDouble(0xFC),
                Right = data.ReadDouble(0xFE),
                BackingPlate = data.ReadBool(0xD),
                Notch = data.ReadBool(5),
                NotchOffset = data.ReadDouble(6),
                BoltGrid = BoltGridDataConverter.ConvertFromLibData(data, _boltAssemblyProvider),
                WebsWeld = WeldDataConverter.ConvertFromObject(data.ReadObject<WeldDataCmdProp>(0x69), _materialProvider),
                FlangesWeld = WeldDataConverter.ConvertFromObject(data.ReadObject<WeldDataCmdProp>(0xA), _materialProvider),
                PlateWeld = WeldDataConverter.ConvertFromObject(data.ReadObject<WeldDataCmdProp>(0x6A), _materialProvider)
            };
            return operation;
        }

        /// <summary>
        /// TryGetValue keeps a missing id from throwing, so Member1 or Member2 is null when its
        /// selection slot holds an id that is absent from the map.
        /// </summary>
        private Entities.Member GetMemberOrNull(int operationId)
        {
            if (_memberMap.TryGetValue(operationId, out Entities.Member member))
            {
                return member;
            }
            return null;
        }

        /// <summary>
        /// Bolted becomes Flush and Welded becomes Extended; any other value throws
        /// SwitchExpressionException.
        /// </summary>
        private static Enums.ConnectionType ConvertConnectionType(SyneLin.Connections.Data.ConnectionType connectionType)
        {
            return connectionType switch
            {
                SyneLin.Connections.Data.ConnectionType.Bolted => Enums.ConnectionType.Flush,
                SyneLin.Connections.Data.ConnectionType.Welded => Enums.ConnectionType.Extended,
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(connectionType))
            };
        }

        /// <summary>
        /// Translates each of the six plate sizing methods into an origin of dimensions, for
        /// example msm_FromTopBolt into FirstAndLastBoltsCentroids. Unlisted values throw.
        /// </summary>
        private static Enums.OriginDimensions ConvertOriginDimensions(SyneLin.Connections.Data.PlateSizeMethodTypes plateSizeMethod)
        {
            return plateSizeMethod switch
            {
                SyneLin.Connections.Data.PlateSizeMethodTypes.msm_FromColumn => Enums.OriginDimensions.MemberFaces,
                SyneLin.Connections.Data.PlateSizeMethodTypes.msm_FromPlate => Enums.OriginDimensions.PlateEdges,
                SyneLin.Connections.Data.PlateSizeMethodTypes.msm_FromTopBolt => Enums.OriginDimensions.FirstAndLastBoltsCentroids,
                SyneLin.Connections.Data.PlateSizeMethodTypes.msm_FromBoltFamily => Enums.OriginDimensions.LineBoltRows,
                SyneLin.Connections.Data.PlateSizeMethodTypes.msm_Absolute => Enums.OriginDimensions.Absolute,
                SyneLin.Connections.Data.PlateSizeMethodTypes.msm_FromBeamProjection => Enums.OriginDimensions.MemberProjections,
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(plateSizeMethod))
            };
        }
    }
}
