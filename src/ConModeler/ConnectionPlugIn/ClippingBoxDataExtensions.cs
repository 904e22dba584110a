/*
 * Converts a clipping-box definition between two forms. In the template form the referenced part
 * is a part-type name string plus a textual identifier. In the drawing form it is a
 * RequiredPartType enum plus a single integer id. ConvertToClippingBoxData parses the text and
 * combines the part's ids into that integer. ConvertToTemplateData splits the integer back and
 * rebuilds a text identifier. The box extents, Id, Name and Reverse are copied unchanged in both
 * directions.
 */
using System;
using ConnectionDrawing;
using SyneLin.Connections;
using SyneLin.Connections.Model;
using SyneLin.Connections.Template.AdditionalTemplateData;

namespace ConModeler.ConnectionPlugIn
{
    public static class ClippingBoxDataExtensions
    {
        public static ClippingBoxData ConvertToClippingBoxData(this SectionInTemplate sectionInTemplate)
        {
            // Enum.Parse is case-sensitive here. It throws if PartType is null or is not a defined
            // RequiredPartType name, so the stored string must match an enum member exactly.
            RequiredPartType partType = (RequiredPartType)Enum.Parse(typeof(RequiredPartType), sectionInTemplate.PartType);
            // Part types without a case below, such as WorkPlane, keep ActualId 0 rather than an
            // id parsed from PlateIdent.
            int identifier = 0;

            switch (partType)
            {
                case RequiredPartType.Plate:
                    TemplatesTools.ParsePartOperationId(sectionInTemplate.PlateIdent, out uint beamID, out uint plateID);
                    // The beam and plate ids from the parsed identifier are merged into one value,
                    // which is cast to int to fit ActualId.
                    identifier = (int)ConnectionModelTools.GetIdentifier(beamID, plateID);
                    break;
                case RequiredPartType.ConcreteBlock:
                    TemplatesTools.ParseConcreteBlockOperationId(sectionInTemplate.PlateIdent, out uint concreteBlockBeamID,
                        out uint concreteBlockPlateID);
                    identifier = (int)ConnectionModelTools.GetIdentifier(concreteBlockBeamID, concreteBlockPlateID);
                    break;
                case RequiredPartType.PlateOfBeam:
                    TemplatesTools.ParsePlateOfBeam(sectionInTemplate.PlateIdent, out int plateBeamID, out int plateOfBeamID);
                    // Plate-of-beam ids are packed with the same helper that ConvertToTemplateData
                    // unpacks with ExtractBeamAndPlateOfBeamID.
                    identifier = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(plateBeamID, plateOfBeamID);
                    break;
                case RequiredPartType.Beam:
                    var beamID2 = TemplatesTools.ParseBeamOperationId(sectionInTemplate.PlateIdent);
                    // The second part is -1, so the packed id carries only the beam. The reverse
                    // Beam case discards that second part.
                    identifier = LibCmdTools.CreateCompositeID_BeamAndPlateOfBeam(beamID2, -1);
                    break;
            }

            SelectOpCmdWithFilterSwitchProp plateIdent = new SelectOpCmdWithFilterSwitchProp()
            {
                PartType = partType,
                ActualId = identifier
            };

            return new ClippingBoxData()
            {
                Id = sectionInTemplate.Id,
                Name = sectionInTemplate.Name,
                Left = sectionInTemplate.Left,
                Top = sectionInTemplate.Top,
                Right = sectionInTemplate.Right,
                Bottom = sectionInTemplate.Bottom,
                Front = sectionInTemplate.Front,
                Back = sectionInTemplate.Back,
                PlateIdent = plateIdent,
                Reverse = sectionInTemplate.Reverse
            };
        }

        public static SectionInTemplate ConvertToTemplateData(this ClippingBoxData data)
        {
            string plateIdent = "";

            switch (data.PlateIdent.PartType)
            {
                case RequiredPartType.WorkPlane:
                    plateIdent = LibCmdTools.GetWorkPlanePath(data.PlateIdent.ActualId, null);
                    break;
                case RequiredPartType.Plate:
                    plateIdent = LibCmdTools.GetPlatePath(data.PlateIdent.ActualId, null);
                    break;
                case RequiredPartType.Beam:
                    // Only the beam half of the packed id is used; the plate-of-beam half is
                    // thrown away.
                    LibCmdTools.ExtractBeamAndPlateOfBeamID(data.PlateIdent.ActualId, out int beamID, out _);
                    plateIdent = LibCmdTools.GetPlatePath(beamID, null);
                    break;
                case RequiredPartType.PlateOfBeam:
                    LibCmdTools.ExtractBeamAndPlateOfBeamID(data.PlateIdent.ActualId, out int beamID2, out int plateID);
                    plateIdent = LibCmdTools.GetPlateOfBeamPath(beamID2, plateID, null);
                    break;
                case RequiredPartType.ConcreteBlock:
                    plateIdent = LibCmdTools.GetConcreteBlockPath(data.PlateIdent.ActualId, null);
                    break;
                default:
                    // Part types without a path builder store the raw id as decimal text.
                    plateIdent = data.PlateIdent.ActualId.ToString();
                    break;
            }

            SectionInTemplate sectionInTemplate = new SectionInTemplate()
            {
                Id = data.Id,
                Name = data.Name,
                Left = data.Left,
                Top = data.Top,
                Right = data.Right,
                Bottom = data.Bottom,
                Front = data.Front,
                Back = data.Back,
                PlateIdent = plateIdent,
                PartType = data.PlateIdent.PartType.ToString(),
                Reverse = data.Reverse,
            };
            return sectionInTemplate;
        }
    }
}
