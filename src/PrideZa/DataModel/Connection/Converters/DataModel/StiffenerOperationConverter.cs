/*
 * Builds the op command for a stiffener operation. A stiffener command provides a default property
 * set, and the operation's member, related target, side, location, dimensions, repetition,
 * chamfer, web weld and plate are written into it under fixed keys. Member references go through
 * the shared Guid-to-beam-id map and the related target through OperationTargetHelper.ToSimple.
 * The weld and plate go through their own converters, which write into the same property set.
 */
using ConModeler.Data;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using PrideZa.DataModel.Connection.Entities;
using PrideZa.DataModel.Connection.Enums;
using System;
using System.Collections.Generic;

namespace PrideZa.DataModel.Connection.Converters.DataModel
{
    public class StiffenerOperationConverter(
        StiffenerOperation stiffenerOperation,
        IDictionary<Guid, int> memberIdMap,
        IDataContractMaterialProvider materialProvider) : IOperationConverter
    {
        public OpCommandData Convert(int operationId)
        {
            // Defining the command fills libItemDefine, whose InitData becomes this command's
            // property set before the values below overwrite its defaults.
            LibCommandItem<StiffenerData> libCmd = new StiffenerLibCmd(new EmptyContextProvider());

            var libItemDefine = LibItemDefine.Empty;
            libCmd.CreateMyDefine(libItemDefine);
            var commandData = new OpCommandData();
            commandData.Data = libItemDefine.InitData;
            commandData.Id = operationId;
            commandData.CommandId = ConnectionCmdTypes.StiffenerCommandGuid;
            commandData.Name = stiffenerOperation.Name;
            commandData.IsActive = stiffenerOperation.IsActive;

            // With no OnMember the selection id is 0; otherwise the member's beam id is looked up,
            // so the member must already be in the map.
            commandData.Data!.WriteObject(1,new SelectOpCmdProp {ActualId = stiffenerOperation.OnMember == null ? 0 : memberIdMap[stiffenerOperation.OnMember.Id]});
            // ToSimple throws NotSupportedException when the stiffener is related to a member
            // plate.
            commandData.Data!.WriteObject(26, OperationTargetHelper.ToSimple(stiffenerOperation.RelatedTo, memberIdMap));
            commandData.Data!.WriteEnum(11, ConvertPlateSide(stiffenerOperation.Position));
            commandData.Data!.WriteEnum(12, ConvertLocation(stiffenerOperation.Location));
            commandData.Data!.WriteDouble(2, stiffenerOperation.PositionX);
            commandData.Data!.WriteDouble(3, stiffenerOperation.Inclination);
            commandData.Data!.WriteDouble(13, stiffenerOperation.Width);
            commandData.Data!.WriteDouble(16, stiffenerOperation.OffsetTop);
            commandData.Data!.WriteDouble(17, stiffenerOperation.OffsetBottom);
            commandData.Data!.WriteInt(4, stiffenerOperation.RepeatCount);
            commandData.Data!.WriteDouble(6, stiffenerOperation.Gap);
            commandData.Data!.WriteBool(14, stiffenerOperation.ChamferedCorners);
            commandData.Data!.WriteDouble(15, stiffenerOperation.ChamferSize);
            WeldDataConverter.ConvertToLibData(stiffenerOperation.WebsWeld, commandData.Data!, materialProvider);
            // The weld and plate converters write under their own keys into this same property
            // set, so they must run after InitData is assigned.
            PlateDataConverter.ConvertToLibData(stiffenerOperation.PlateData, commandData.Data!, materialProvider);

            return commandData;
        }

        /// <summary>
        /// There is no fallback arm, so a side not listed here throws SwitchExpressionException;
        /// ConvertLocation behaves the same way.
        /// </summary>
        private static PlateSideCode ConvertPlateSide(PlateSide plateSide)
        {
            return plateSide switch
            {
                PlateSide.Left => PlateSideCode.Left,
                PlateSide.Right => PlateSideCode.Right,
                PlateSide.BothSides => PlateSideCode.Both,
                PlateSide.LeftContinuous => PlateSideCode.LeftContinuous,
            };
        }

        private static PositionCode ConvertLocation(Location location)
        {
            return location switch
            {
                Location.DistanceFromBeamAxis => PositionCode.DistFromC,
                Location.DistanceFromMemberAxis => PositionCode.DistFromE,
                Location.DistanceCenterWebs => PositionCode.DistCentOfWebs,
                Location.EvenlyBetweenFlanges => PositionCode.EvenBetFlanges,
            };
        }
    }
}
