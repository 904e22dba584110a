/*
 * A uint flags enum of plate sizing options, where some named values are unions of the lower bits.
 */
namespace SyneLin.Connections.Data
{
    using System;

    [Flags]
    public enum PlateSizeMethodTypes : uint
    {
        /// <summary>
        /// Zero sets no bit, so HasFlag(Default) is true for every value.
        /// </summary>
        Default = 0,

        IsSymmetry = 1,

        ToProfile = 2,

        Rectangle = 4,

        Circle = 8,

        ToProfileSymmetrical = IsSymmetry | ToProfile,

        /// <summary>
        /// Equals 5, so Enum.ToString prints RectangleSymmetrical rather than listing both bits.
        /// </summary>
        RectangleSymmetrical = IsSymmetry | Rectangle,

        /// <summary>
        /// 6 is ToProfile | Rectangle, so HasFlag(ToProfile) is true for TopOfSteel.
        /// </summary>
        TopOfSteel = 6,
        /// <summary>
        /// Each value from here to the end is a distinct single bit from 16 to 8388608, clear of
        /// the four low bits.
        /// </summary>
        BehindProfiles = 16, AroundProfiles = 32, TopBottomProfileFlanges = 64, BoltRowSide = 128, DistanceToEdges = 256, TotalSectionArea = 512, AppearanceIBeamSpecialSize = 1024, AppearanceTubularSpecialSize = 2048,
        msm_FromColumn = 4096, msm_FromPlate = 8192, msm_FromTopBolt = 16384, msm_FromBoltFamily = 32768, msm_Absolute = 65536, msm_FromBeamProjection = 131072,
        BeamCenter = 262144, BeamCenterLeftTop = 524288, BeamEndBottomLeft = 1048576, BeamEndBottomRight = 2097152, BeamEndTopRight = 4194304, PlateGridCoordinates = 8388608,
    }
}
