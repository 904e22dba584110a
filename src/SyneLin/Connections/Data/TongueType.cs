namespace SyneLin.Connections.Data
{
    [System.Serializable]
    public enum TongueType
    {
        /// <summary>
        /// A tongue attached to a member end.
        /// </summary>
        Lid = 0,

        /// <summary>
        /// Creates a notch in a plate, the contact of the connected members is the internal edge of the notch.
        /// </summary>
        NotchedPlate = 1,

        /// <summary>
        /// Creates a notch in a member web, the contact of the connected members is the internal edge of the notch.
        /// </summary>
        NotchedMember = 2,

        /// <summary>
        /// Creates a notch in a full plate, the connection zone is outside the plate and it will be created automatically.
        /// </summary>
        NotchedPlateFull = 3,

        /// <summary>
        /// The numbers are explicit, so any new member needs a fresh value rather than reusing one.
        /// </summary>
        Lid2x = 4,
        Simplified = 5, Cut = 6, Retraced = 7
    }

    /// <summary>
    /// UniqueType is info if plate is model like TG,TCP
    /// used only for creation information
    /// </summary>
    public enum UniqueType
    {
        /// <summary>
        /// Ordinary is 0, so a plate not created as one of these kinds reads as Ordinary.
        /// </summary>
        Ordinary = 0,
        TimberGussetPlate = 1,
        TimberConnectingPlate = 2,
        TopOfSteel = 3,
        TopOfSteelCleat = 4,
        CleatOrdinary = 5
    }
}
