namespace SyneLin.DRDesign
{
    /// <summary>
    /// Input of a distributed point support: where it sits on its member part's edge, the size
    /// of its bearing [m], the connection solution to check and the reinforcement it gets.
    /// </summary>
    public interface IPointSupportDistributedParam
    {
        string Name { get; }

        MemberPart MemberPart3D { get; }

        /// <summary>The member part the support's bearing lies in.</summary>
        MemberPart Part { get; }

        /// <summary>The swept solid (a <see cref="SweptSolid3DConstant"/>) the support bears on; its depth limits the support's width.</summary>
        MemberPart Solid { get; }

        int MemberPartEdgeIndex { get; }

        EdgeOrientationType EdgeOrientation { get; }

        double EccentricityY { get; }

        double DistanceInPerpendicularDirection { get; }

        double Width { get; }

        double Height { get; }

        double Depth { get; }

        double Thickness { get; }

        /// <summary>Angle of the load to the edge [rad].</summary>
        double Angle { get; }

        double Distance { get; }

        double Spacing { get; }

        double Diameter { get; }

        /// <summary>The reinforcement area is uniform along the edge.</summary>
        bool UniformReinfArea { get; }

        double UnitarySectionArea { get; }

        double RequiredAreaIncrement { get; }

        bool UnitaryArmLength { get; }

        double ArmLength { get; }

        double GammaRC { get; }

        bool ShowAllConnectionSolutions { get; }

        double AllowedBearingPlateProtrusionLength { get; }

        double AllowedBearingPlateOverhangPercent { get; }

        double ReinforcementCover { get; }

        double ReinforcementDiameter { get; }

        /// <summary>Name of the reinforcement material.</summary>
        string ReinforcementMaterial { get; }

        string ReinforcementArea { get; }

        /// <summary>Width of the bearing [m].</summary>
        double BearingWidth { get; }

        /// <summary>Factor the input's lengths are scaled by to the model's length unit.</summary>
        double UnitFactor { get; }
    }
}
