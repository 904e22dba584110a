namespace SyneLin.DRDesign
{
    /// <summary>
    /// Input of a hanging (lifting anchor) reinforcement: the anchor shape, the bar, where it is
    /// placed on its member part and its dimensions [m]. The anchor shape is read under three
    /// names.
    /// </summary>
    public interface IHangingParam
    {
        LiftingAnchorType AnchorType { get; }

        LiftingAnchorType HangingAnchorType { get; }

        LiftingAnchorType Geometry { get; }

        double BarDiameter { get; }

        LongReinfEndType LongReinfEndType { get; }

        /// <summary>The anchor ends as a dowel.</summary>
        bool IsDowelAnchorage { get; }

        MemberPart2D MemberPart2D { get; }

        int MemberPartEdgeIndex { get; }

        EdgeOrientationType EdgeOrientation { get; }

        double AnchorLength { get; }

        double AnchorLegLength { get; }

        double AnchorWidth { get; }

        /// <summary>Angle between the legs [rad].</summary>
        double Angle { get; }

        double LeftBranchLength { get; }

        double LowerLength { get; }

        double UpperLength { get; }

        double TransversalBarsStep { get; }

        double MainBarOffset { get; }

        double OffsetFromMainReferLine { get; }

        /// <summary>The edge end <see cref="OffsetFromMainReferLine"/> is measured from.</summary>
        SquarePosition Position { get; }

        double OverlandSize { get; }

        double PlacementDistance { get; }

        /// <summary>The end of the edge <see cref="PlacementDistance"/> is measured from.</summary>
        DrReBarTypPlacement HangingPlacementType { get; }

        double Depth { get; }

        double DistanceInPerpendicularDirection { get; }

        double EccentricityY { get; }

        double Height { get; }

        double Width { get; }

        string SupportMarkAssignment { get; }
    }
}
