/*
 * Turns each beam record of a connection into a member entity and records it by beam id, so the
 * operation converters can later resolve the beams their commands select. One instance serves one
 * connection and builds up its map as Convert is called, so the map is complete only after every
 * beam has been converted. Cross sections come from the provider passed in. Geometry settings are
 * read from fixed slots, and enum values are translated by private switch helpers that throw on
 * anything unmapped.
 */
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections.Data;
using PrideZa.Common;
using PrideZa.DataModel.Connection.Entities;
using PrideZa.DataModel.Connection.Enums;
using PrideZa.DataModel.Connection.Polyline;
using PrideZa.DataModel.CrossSections;
using System.Collections.Generic;

namespace PrideZa.DataModel.Connection.Converters.DataContract
{
    internal class MemberConverter
    {
        /// <summary>
        /// Beam Id -> Member
        /// </summary>
        public IDictionary<int, Entities.Member> MemberMap { get; } = new Dictionary<int, Entities.Member>();


        /// <summary>
        /// All fields are read before the member is registered, so a failing read or conversion
        /// leaves the map unchanged. The offsets come from slots 14, 5 and 6 for x, y and z, which
        /// is not slot order.
        /// </summary>
        public Entities.Member Convert(BeamData beamData, IModelCrossSectionProvider crossSectionProvider)
        {
            SyneLin.WsLib.LibItemData data = beamData.Data;

            var member = new Member
            {
                Name = beamData.Name,
                CrossSection = crossSectionProvider.GetCrossSection(
                                data.ReadObject<CssOpCmdProp>(1)), // Hard coded data index
                MirrorY = data.ReadBool(12),// Hard coded data index
                MirrorZ = data.ReadBool(13),// Hard coded data index
                GeometricType = ConvertGeometricType(
                                    data.ReadEnum<SegInsertPointType>(7, SyneLin.WsLib.TypeValue.Enum)),
                // Hard coded data indexc
                DefinedBy = ConvertDefinedBy(
                  data.ReadEnum<PlacementDefinitionType>(21, SyneLin.WsLib.TypeValue.Enum)),
                // Hard coded data indexc
                Direction = data.ReadDouble(2),
                // Hard coded data index
                Pitch = data.ReadDouble(3),
                // Hard coded data index
                Rotation = data.ReadDouble(4),
                // Hard coded data index
                OffsetEx = data.ReadDouble(14),
                // Hard coded data index
                OffsetEy = data.ReadDouble(5),
                // Hard coded data index
                OffsetEz = data.ReadDouble(6),
                // Hard coded data index
                Align = ConvertAlign(
                    data.ReadEnum<AlignmentType>(30, SyneLin.WsLib.TypeValue.Enum))
                // Hard coded data index
            };

            // Dictionary.Add throws ArgumentException if the same beam id is converted twice on
            // one instance, so each beam record must be passed only once.
            MemberMap.Add(beamData.Id, member);
            return member;
        }

        /// <summary>
        /// Accepts centered and corner alignment only; other values throw.
        /// </summary>
        private static MemberAlignment ConvertAlign(AlignmentType alignmentType)
        {
            return alignmentType switch
            {
                AlignmentType.m_at_Centered => MemberAlignment.Centered,
                AlignmentType.m_at_Corner => MemberAlignment.Corner,
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(alignmentType))
            };
        }

        /// <summary>
        /// Accepts point-and-angle or axes-end placement only; other values throw.
        /// </summary>
        private static MemberDefinitionType ConvertDefinedBy(PlacementDefinitionType placementDefinitionType)
        {
            return placementDefinitionType switch
            {
                PlacementDefinitionType.m_pdt_FromPointAndAngle => MemberDefinitionType.PointAndAngle,
                PlacementDefinitionType.m_pdt_AxesEnd => MemberDefinitionType.AxesEnd,
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(placementDefinitionType))
            };
        }

        /// <summary>
        /// Accepts polyline or datum-line insertion only; other values throw.
        /// </summary>
        private static GeometricType ConvertGeometricType(SegInsertPointType segInsertPointType)
        {
            return segInsertPointType switch
            {
                SegInsertPointType.m_ipt_PolylineInsertion => GeometricType.Polyline,
                SegInsertPointType.m_ipt_DatumLinInserstion => GeometricType.Datum,
                _ => throw new System.Runtime.CompilerServices.SwitchExpressionException(nameof(segInsertPointType))
            };
        }
    }
}
