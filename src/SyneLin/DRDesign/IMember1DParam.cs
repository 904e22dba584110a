using System.Windows;
using CI.Geometry2D;
using SyneLin.DRDesign.Data;

namespace SyneLin.DRDesign
{
    /// <summary>
    /// Input of a 1D member of a design model: its axis, direction, cross-sections, trimming and
    /// reference line.
    /// </summary>
    public interface IMember1DParam
    {
        IPolyLine2D Member2D2 { get; }

        Vector Direction { get; }

        double Length { get; }

        /// <summary>Rotation of the member about its axis.</summary>
        double RotationAngle { get; }

        string CrossSectionLib1 { get; }

        string CrossSectionLib2 { get; }

        TrimMemberType TrimMemberType { get; }

        TrimMemberType GetTrimType();

        double GetLength();

        /// <summary>Id of the member of the structural model it was made from, 0 when none.</summary>
        int OrgMemberID { get; }

        bool IsOrgMemberID();

        bool IsReferenceLine();

        /// <summary>Name of the common reference line chosen for the member.</summary>
        string GetSelectedCommonRefLine();
    }
}
