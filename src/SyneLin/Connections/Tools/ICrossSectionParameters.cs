/*
 * Exposes cross-section dimensions and flags for one profile, with the profile kind given by the
 * library's CrossSectionType; every member is a getter, so consumers can only read these values.
 */
using GALVENO.StructModel.Libraries.CrossSection;

namespace SyneLin.Connections.Tools
{
  /// <summary>
  /// Profile parameters.
  /// </summary>
  public interface ICrossSectionParameters
  {
    double BottomDistanceToStraightPortionOfWeb { get; }

    /// <summary>
    /// Wy
    /// </summary>
    double BottomStraightPortionOfFlange { get; }

    double BottomDistanceFromFlangeEdgeToWebSurface { get; }

    double BottomFlangeThickness { get; }

    double BottomFlangeWebWeldLegSize { get; }

    double BottomFlangeWidth { get; }

    /// <summary>
    /// Profile type (IPE, HSS round...)
    /// </summary>
    CrossSectionType CSSType { get; }

    double FlangeBevelRadius { get; }

    double FlangesTaper { get; }

    /// <summary>
    /// These are separate flags; nothing here prevents both outstand flags from being true at once.
    /// </summary>
    bool IsWelded { get; }

    bool HasOneSidedOutstandFlanges { get; }

    bool HasTwoSidedOutstandFlanges { get; }

    /// <summary>
    /// Top-side counterparts of the bottom members above, so a profile can report different top and
    /// bottom flanges.
    /// </summary>
    double TopDistanceToStraightPortionOfWeb { get; }

    double TopStraightPortionOfFlange { get; }

    double TopDistanceFromFlangeEdgeToWebSurface { get; }

    double TopFlangeThickness { get; }

    double TopFlangeWebWeldLegSize { get; }

    double TopFlangeWidth { get; }

    /// <summary>
    /// Yy
    /// </summary>
    double TotalDepth { get; }

    double WebRootRadius { get; }

    double WebThickness { get; }

  }
}
