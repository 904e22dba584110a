namespace SyneLin.Connections.Data
{
    using System;

    [Flags]
    [Serializable]
    public enum PositionCode : int
    {
        /// <summary>
        /// Zero means no side, and HasFlag(Default) is true for every value.
        /// </summary>
        Default = 0,

        LeftSide = 1,

        RightSide = 2,

        BothSides = 1 + 2,

        Center = 4,

        Custom = 8
    }
}
