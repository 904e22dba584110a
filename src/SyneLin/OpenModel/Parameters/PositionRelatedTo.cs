namespace SyneLin.OpenModel.Parameters
{
    /// <summary>What a position of a fastener grid or plate is measured from.</summary>
    public enum PositionRelatedTo
    {
        NotDefined,
        Nothing = NotDefined,
        Axis,
        MemberAxis,
        Center,
        CenterLine,
        PCL,
        BeamBegin,
        BeamCenter,
        BeamEnd,
        TopFlange,
        BottomFlange,
        TopOfSteel,
        Plate,
        LeftSideOfPlate,
        RightSideOfPlate,
    }
}
