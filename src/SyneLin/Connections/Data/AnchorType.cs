namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Kind of an anchor of a base plate, as stored with the fastening and read by the anchorage checks.
    /// The first four names are the washer kinds of the open model, which are parsed into this enum by name.
    /// </summary>
    public enum AnchorType
    {
        Plain,
        WasherPlateRectangular,
        WasherPlateCircular,
        Cut_ends__capped,
        Undefined,
        Straight,
        GeneralAnchor,
        Hook,
        Hooked90,
        Hooked180,
        HeadedStud,
        StraightHeaded,
        FlatPlate,
        Round,
        Rectangle,
        StraightResined,
        TBoltResined,
        HeadedCastIn,
        Postinstalled,
        Reinforcement,
    }
}
