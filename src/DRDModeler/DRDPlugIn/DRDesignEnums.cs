/*
 * Declares plain enums for design, result and scene options. None carries [Flags] or explicit
 * values, so each member equals its zero-based position and the first member is every enum's
 * default value.
 */
namespace DRDModeler.DRDPlugIn
{
    public enum LabelValueType { No, Section, MemberExtrem, LocalExtreme, GlobalExtreme }

    public enum NetReinforcementResult { No, Dir1, Dir2 }

    public enum NonCurrentLoadTypePresentation { NoDraw, Shadow, Standard }

    public enum ReinforcementModelType { TensionStiffening, CrackWidth }

    public enum ReinforcementRatioResultType { Effective, Geometric }

    public enum SLSDeflectionType { Immediate, LongTerm, Total, Increment }

    public enum SLSModelType { Extreme, LongShort, ShortShort }

    public enum SummaryResultType { Overall, StrutAndTie, ReactionLoadsSummary }

    public enum eDimensionLineType { selected, all }

    /// <summary>
    /// eBase is 7, the last of eight members; reordering members changes their integer values
    /// wherever these are stored or compared as numbers.
    /// </summary>
    public enum eResultNodesElements { eNodes, eElements, eNodesMax, eElementsMax, eNodesMin, eElementsMin, eElementsCSA, eBase }

    public enum eSceneAction { displayLoad, displayReinforcementForces, deformationScale, displayLabels, selectedItem, defaultAction }

    public enum eSceneView { viewZ, viewY, viewX, zoomAll, zoomW, axo }
}
