/*
 * Decides which item sections of a report are kept, based on the boolean switches in the report
 * setup. FilterSections keeps the input order and returns a new list that holds only the sections
 * whose switch is on. Sections without a matching case are kept.
 */
using ConModeler.ConnectionPlugIn;
using PrideZa.Connections.Report.Sections;
using System.Collections.Generic;

namespace PrideZa.Connections.Report.Helpers;

public static class ReportSectionFilter
{
    /// <summary>
    /// The input is enumerated once, and duplicate sections pass through as duplicates.
    /// </summary>
    public static IEnumerable<ItemSection> FilterSections(IEnumerable<ItemSection> sections, ReportSetupData reportSetupData)
    {
        var result = new List<ItemSection>();
        foreach (var section in sections)
        {
            if (ShouldIncludeSection(section, reportSetupData))
                result.Add(section);
        }
        return result;
    }

    private static bool ShouldIncludeSection(ItemSection section, ReportSetupData setup)
    {
        switch (section)
        {
            case ItemSection.DesignImageIsometric:
                return setup.GPictureAxo;

            case ItemSection.DesignImageTop:
                return setup.GPictureXY;

            case ItemSection.DesignImageFront:
                return setup.GPictureXZ;

            case ItemSection.DesignImageRight:
                return setup.GPictureYZ;

            case ItemSection.ClippingBoxImages:
                return setup.ClipBox;

            case ItemSection.CrossSectionsDetailed:
                return setup.CssList2;

            case ItemSection.DesignGalleryImage:
                return setup.GGallery;

            case ItemSection.CheckImageOverall:
                return setup.ResPDrawingOverallCheck;

            case ItemSection.CheckImageStress:
                return setup.ResPDrawingEqS;

            case ItemSection.CheckGalleryImage:
                return setup.ResGallery;

            // The two bill-of-material sections exclude each other. With Bom on, BomDrawing off
            // selects the tables only and BomDrawing on selects tables with images. With Bom off,
            // neither section is shown.
            case ItemSection.BillOfMaterialTables:
                return setup.Bom && !setup.BomDrawing;    // BomDrawing cannot be true without Bom

            case ItemSection.BillOfMaterialTablesAndImages:
                return setup.Bom && setup.BomDrawing;

            case ItemSection.CostEstimation:
                return setup.CostEstimation;

            // Sections with no setup switch are included unconditionally, so a new ItemSection
            // value appears in reports until a case is added here.
            default:
                return true;
        }
    }
}
