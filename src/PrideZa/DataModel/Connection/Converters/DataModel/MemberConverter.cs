/*
 * Turns one Member into a BeamData for a connection. A segment command supplies a default property
 * set, and the member's cross-section, mirroring, placement, angles, offsets and alignment are
 * then written into it under fixed keys. The cross-section provider held by the instance is its
 * only dependency.
 */
using ConModeler.Data;
using ConModeler.ConnectionPlugIn;
using SyneLin.Connections;
using SyneLin.Connections.Data;
using SyneLin.WsLib;
using PrideZa.DataModel.Connection.Entities;
using PrideZa.DataModel.Connection.Enums;

namespace PrideZa.DataModel.Connection.Converters.DataModel;

public class MemberConverter
{
    private IDataContractCrossSectionProvider crossSectionProvider;

    public MemberConverter(IDataContractCrossSectionProvider crossSectionProvider)
    {
        this.crossSectionProvider = crossSectionProvider;
    }

    public BeamData Convert(Member member, int beamId)
    {
        // Defining the command fills libItemDefine, whose InitData becomes the beam's property
        // set, so the writes below overwrite its defaults.
        LibCommandItem<CreateSegmentCommandData> libCmd = new SegmentLibCmd(null);
        var libItemDefine = LibItemDefine.Empty;
        libCmd.CreateMyDefine(libItemDefine);
        
        var segmentData = new BeamData()
        {
            Data = libItemDefine.InitData,
            CommandId = ConnectionCmdTypes.CreateSegmentCommandGuid,
            Id = beamId,
            Name = member.Name,
        };
        
        segmentData.Data!.WriteObject(1, crossSectionProvider.GetCrossSection(member.CrossSection));
        segmentData.Data!.WriteBool(12, member.MirrorY);
        segmentData.Data!.WriteBool(13, member.MirrorZ);
        // Line members are centred on the insertion point; any other geometric type is placed by
        // its underside.
        segmentData.Data!.WriteEnum(7, 
            member.GeometricType == GeometricType.Line ? SegInsertPointType.Centered : SegInsertPointType.Underside);
        // FromPoint maps to free placement; every other definition type maps to aligned placement.
        segmentData.Data!.WriteEnum(21, 
            member.DefinedBy == MemberDefinitionType.FromPoint ? PlacementDefinitionType.FromFree : PlacementDefinitionType.Aligned);
        segmentData.Data!.WriteDouble(2, member.Direction);
        segmentData.Data!.WriteDouble(3, member.Pitch);
        segmentData.Data!.WriteDouble(4, member.Rotation);
        segmentData.Data!.WriteDouble(14, member.OffsetEx);
        segmentData.Data!.WriteDouble(5, member.OffsetEy);
        segmentData.Data!.WriteDouble(6, member.OffsetEz);
        segmentData.Data!.WriteEnum(30, 
            member.Align == MemberAlignment.CenterLine ? AlignmentType.CenterLine : AlignmentType.UpperSide);

        return segmentData;
    }
}
