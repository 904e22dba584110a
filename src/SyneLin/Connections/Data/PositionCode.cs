/*
 * Position codes marked as flags; apart from BothSides, every nonzero member is a single bit, so
 * positions can be combined and tested bitwise.
 */
namespace SyneLin.Connections.Data
{
    using System;

    [Flags]
    [Serializable]
    public enum PositionCode : int
    {
        /// <summary>
        /// Because Default is 0, HasFlag(Default) returns true for every value.
        /// </summary>
        Default = 0,

        LeftSide = 1,

        RightSide = 2,

        /// <summary>
        /// A value holding BothSides (3) also contains the LeftSide and RightSide bits.
        /// </summary>
        BothSides = 1 + 2,

        Center = 4,

        Custom = 8,
        Web = 16, Flange = 32, Centre = 64, EndFace = 128, Top = 256, Bottom = 512, Circumferential = 1024, DIR_UP = 2048, DistCentOfWebs = 4096, DistFromC = 8192, DistFromE = 16384, EvenBetFlanges = 32768
    }
}
