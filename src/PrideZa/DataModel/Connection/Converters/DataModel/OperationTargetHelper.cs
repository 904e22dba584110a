/*
 * Translates an optional operation target into the selection property that commands store,
 * resolving members through the Guid-to-beam-id map. ToComposite encodes member and member-plate
 * targets as composite ids. ToSimple stores plain beam ids and refuses member-plate targets.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.DataModel.Connection.Entities;
using SyneLin.WsBaseCore;
using System;
using System.Collections.Generic;

namespace PrideZa.DataModel.Connection.Converters.DataModel
{
    public static class OperationTargetHelper
    {
        /// <summary>
        /// Member targets are looked up by the member's Guid, so the member must already be in the
        /// map or the indexer throws KeyNotFoundException. A whole member is encoded with plate
        /// index -1.
        /// </summary>
        public static SelectOpCmdWithFilterSwitchProp ToComposite(
            OperationTarget? operationTarget, 
            IDictionary<Guid, int> memberIdMap)
        {
            // A plate target passes its plate index through unchanged, and a missing target yields
            // ActualId 0 with part type None. Any other target subtype throws
            // SwitchExpressionException.
            return operationTarget switch
            {
                MemberPlateTarget mpt => new SelectOpCmdWithFilterSwitchProp 
                { 
                    ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(
                        memberIdMap[mpt.Member.Id], 
                        mpt.PlateIndex), 
                    PartType = RequiredPartType.PlateOfBeam 
                },
                MemberTarget mt => new SelectOpCmdWithFilterSwitchProp 
                { 
                    ActualId = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(
                        memberIdMap[mt.Member.Id], 
                        -1), 
                    PartType = RequiredPartType.Beam 
                },
                PlateTarget pt => new SelectOpCmdWithFilterSwitchProp 
                { 
                    ActualId = pt.PlateIndex, 
                    PartType = RequiredPartType.Plate 
                },
                null => new SelectOpCmdWithFilterSwitchProp 
                { 
                    ActualId = operationTarget == null ? 0 : memberIdMap[operationTarget.Id], 
                    PartType = RequiredPartType.None 
                }
            };
        }

        public static SelectOpCmdWithFilterSwitchProp ToSimple(
            OperationTarget? operationTarget, 
            IDictionary<Guid, int> memberIdMap)
        {
            // A null target gives ActualId 0 and leaves PartType at its default, whereas
            // ToComposite sets None.
            return operationTarget switch
            {
                MemberPlateTarget => throw new NotSupportedException(),
                MemberTarget mt => new SelectOpCmdWithFilterSwitchProp 
                { 
                    ActualId = memberIdMap[mt.Member.Id], 
                    PartType = RequiredPartType.Beam 
                },
                PlateTarget pt => new SelectOpCmdWithFilterSwitchProp 
                { 
                    ActualId = pt.PlateIndex, 
                    PartType = RequiredPartType.Plate 
                },
                null => new SelectOpCmdWithFilterSwitchProp { ActualId = 0 }
            };
        }
    }
}
