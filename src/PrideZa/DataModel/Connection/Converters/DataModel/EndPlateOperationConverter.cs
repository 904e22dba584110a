/*
 * Builds the library command data for an end plate operation. An EndPlateLibCmd lays out the empty
 * data, and then the operation's members, reference target, plate, notch, connection type, origin,
 * extents, welds and bolt grid are written into it by key. Plate, weld and bolt grid details are
 * written by their shared converters into the same data object. One OriginDimensions value drives
 * both the plate size method and the bolt grid's symmetry and reference keys.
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
    public class EndPlateOperationConverter : IOperationConverter
    {
        private EndPlateOperation endPlateOperation;

        /// <summary>
        /// Must contain the Guid of every non-null member the operation refers to.
        /// </summary>
        private IDictionary<Guid, int> memberIdMap;

        private IDataContractMaterialProvider materialProvider;

        private IDataContractBoltAssemblyProvider boltAssemblyProvider;

        public EndPlateOperationConverter(
            EndPlateOperation endPlateOperation,
            IDictionary<Guid, int> memberIdMap,
            IDataContractMaterialProvider materialProvider,
            IDataContractBoltAssemblyProvider boltAssemblyProvider
        )
        {
            this.endPlateOperation = endPlateOperation;
            this.memberIdMap = memberIdMap;
            this.materialProvider = materialProvider;
            this.boltAssemblyProvider = boltAssemblyProvider;
        }

        public OpCommandData Convert(int operationId)
        {
            var endPlateLibCmd = new EndPlateLibCmd(new EmptyContextProvider());

            var emptyLibItem = LibItemDefine.Empty;
            // This has to run before InitData is read, so the writes below land in the layout the
            // end plate command defines.
            endPlateLibCmd.CreateMyDefine(emptyLibItem);

            var opCommandData = new OpCommandData
            {
                Id = operationId,
                Data = emptyLibItem.InitData,
                CommandId = ConnectionCmdTypes.EndPlateCommandGuid,
                Name = endPlateOperation.Name,
                IsActive = endPlateOperation.IsActive
            };
            // A missing member writes id 0; a present member must be in memberIdMap.
            opCommandData.Data.WriteObject(1, new SelectOpCmdProp { ActualId = endPlateOperation.Member1 == null ? 0 : memberIdMap[endPlateOperation.Member1.Id] });
            opCommandData.Data.WriteObject(2, new SelectOpCmdProp { ActualId = endPlateOperation.Member2 == null ? 0 : memberIdMap[endPlateOperation.Member2.Id] });
            // RelatedTo is written as a single simple target, not as a composite.
            opCommandData.Data.WriteObject(19, OperationTargetHelper.ToSimple(endPlateOperation.RelatedTo, memberIdMap));

            // Plate properties are written by PlateDataConverter into this same data object,
            // beside the keys written here.
            PlateDataConverter.ConvertToLibData(endPlateOperation.PlateData, opCommandData.Data, materialProvider);
            opCommandData.Data.WriteBool(5, endPlateOperation.Notch);
            opCommandData.Data.WriteDouble(6, endPlateOperation.NotchOffset);
            opCommandData.Data.WriteBool(13, endPlateOperation.BackingPlate);
            opCommandData.Data.WriteEnum(256, ConvertConnectionType(endPlateOperation.ConnectionType));
            opCommandData.Data.WriteEnum(255, ConvertOriginDimensions(endPlateOperation.OriginDimensions));

            // The extent keys are not in side order: top 251, bottom 252, left 253, right 254.
            opCommandData.Data.WriteDouble(251, endPlateOperation.Top);
            opCommandData.Data.WriteDouble(253, endPlateOperation.Left);
            opCommandData.Data.WriteDouble(252, endPlateOperation.Bottom);
            opCommandData.Data.WriteDouble(254, endPlateOperation.Right);

            WeldDataConverter.ConvertToLibData(endPlateOperation.WebsWeld, opCommandData.Data, materialProvider);
            opCommandData.Data.WriteObject(10, WeldDataConverter.ConvertToObject(endPlateOperation.FlangesWeld, materialProvider));
            opCommandData.Data.WriteObject(106, WeldDataConverter.ConvertToObject(endPlateOperation.PlateWeld, materialProvider));
            // This gets the same OriginDimensions as key 255, so the two stay consistent; for
            // example BottomAndRight writes BeamEndBottomRight here and, in the bolt grid,
            // Symmetry.Yes with BeamEnd. A null BoltGrid throws after the earlier writes, and then
            // no data is returned.
            BoltGridDataConverter.ConvertToLibData(endPlateOperation.BoltGrid, opCommandData.Data, boltAssemblyProvider, endPlateOperation.OriginDimensions);

            return opCommandData;
        }

        /// <summary>
        /// Both namespaces define ConnectionType, so each side is fully qualified.
        /// </summary>
        private static SyneLin.Connections.Data.ConnectionType ConvertConnectionType(Enums.ConnectionType connectionType)
        {
            return connectionType switch
            {
                Enums.ConnectionType.IShape => SyneLin.Connections.Data.ConnectionType.IShape,
                Enums.ConnectionType.UShape => SyneLin.Connections.Data.ConnectionType.UShape,
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(connectionType)),
            };
        }

        /// <summary>
        /// This runs before the bolt grid mapping, so an origin missing from this switch throws
        /// here first.
        /// </summary>
        private static PlateSizeMethodTypes ConvertOriginDimensions(Enums.OriginDimensions originDimensions)
        {
            return originDimensions switch
            {
                OriginDimensions.BottomAndLeft => PlateSizeMethodTypes.BeamEndBottomLeft,
                OriginDimensions.BottomAndRight => PlateSizeMethodTypes.BeamEndBottomRight,
                OriginDimensions.Center => PlateSizeMethodTypes.BeamCenter,
                OriginDimensions.LeftAndTop => PlateSizeMethodTypes.BeamCenterLeftTop,
                OriginDimensions.PlateGrid => PlateSizeMethodTypes.PlateGridCoordinates,
                OriginDimensions.TopAndRight => PlateSizeMethodTypes.BeamEndTopRight,
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(originDimensions)),
            };
        }
    }
}
