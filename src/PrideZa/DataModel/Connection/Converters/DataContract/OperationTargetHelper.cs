/*
 * Resolves a command's reference to another part into an operation target: a member, a plate of a
 * member, a standalone plate, or null when nothing is referenced. The simple form uses the
 * selection's id directly as a beam id or plate index. The composite form first splits the id into
 * a beam id and a plate id. Member lookups use the map's indexer, so an id absent from the map
 * throws.
 */
using System.Collections.Generic;

namespace PrideZa.DataModel.Connection.Converters.DataContract
{
    public static class OperationTargetHelper
    {
        /// <summary>
        /// A zero id means "no selection" only for None and Beam. None with a nonzero id falls
        /// through to the default arm and throws. Plate-of-beam and the any-beam and any-plate
        /// kinds throw NotSupportedException.
        /// </summary>
        public static Entities.OperationTarget FromSimple(ConModeler.ConnectionPlugIn.SelectOpCmdWithFilterSwitchProp referenceEntity, IDictionary<int, Entities.Member> memberMap)
        {
            return referenceEntity.PartType switch
            {
                ConModeler.ConnectionPlugIn.RequiredPartType.None when referenceEntity.ActualId == 0 => null,
                ConModeler.ConnectionPlugIn.RequiredPartType.Beam when referenceEntity.ActualId == 0 => null,
                ConModeler.ConnectionPlugIn.RequiredPartType.Beam => new Entities.MemberTarget()
                {
                    Member = memberMap[referenceEntity.ActualId]
                },
                ConModeler.ConnectionPlugIn.RequiredPartType.Plate => new Entities.PlateTarget()
                {
                    PlateIndex = referenceEntity.ActualId
                },
                ConModeler.ConnectionPlugIn.RequiredPartType.PlateOfBeam or ConModeler.ConnectionPlugIn.RequiredPartType.m_rpt_AnyBeam or ConModeler.ConnectionPlugIn.RequiredPartType.m_rpt_AnyPlate
                => throw new System.NotSupportedException(),
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(referenceEntity.PartType))
            };
        }

        /// <summary>
        /// Converts related to for entities that have Operation as target, e.g. Cut
        /// </summary>
        public static Entities.OperationTarget FromComposite(ConModeler.ConnectionPlugIn.SelectOpCmdWithFilterSwitchProp referenceEntity, IDictionary<int, Entities.Member> memberMap)
        {
            // The id is split before the switch for every part type, but only the beam and
            // plate-of-beam arms use the results. The plate arm keeps the unsplit id as its index.
            int beamId, plateId;
            ConModeler.ConnectionPlugIn.LibCmdTools.ExtractBeamAndPlateOfBeamID(referenceEntity.ActualId, out beamId, out plateId);
            return referenceEntity.PartType switch
            {
                ConModeler.ConnectionPlugIn.RequiredPartType.None => null,
                ConModeler.ConnectionPlugIn.RequiredPartType.Beam => new Entities.MemberTarget()
                {
                    Member = memberMap[beamId]
                },
                ConModeler.ConnectionPlugIn.RequiredPartType.PlateOfBeam => new Entities.MemberPlateTarget()
                {
                    Member = memberMap[beamId],
                    PlateIndex = plateId
                },
                ConModeler.ConnectionPlugIn.RequiredPartType.Plate => new Entities.PlateTarget()
                {
                    PlateIndex = referenceEntity.ActualId
                },
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(referenceEntity.PartType))
            };
        }
    }
}
