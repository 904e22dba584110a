/*
 * String constants naming application file kinds; each value equals its constant name without the
 * Ws prefix.
 */
namespace SyneLin.WsBase
{
    public static class WsAppFileExtensions
    {
        public const string WsSlab = "Slab";
        public const string WsPtSlab = "PtSlab";
        public const string WsFrame = "Frame";
        public const string WsBeam = "Beam";
        public const string WsColumn = "Column";
        public const string WsPilo = "Pilo";
        public const string WsSegment = "Segment";
        public const string WsCss = "Css";
        public const string WsBracket = "Bracket";
        public const string WsCon = "Con";
        public const string WsDet = "Det";
        /// <summary>
        /// Frame3D begins with Frame, so only an exact string comparison tells the two apart.
        /// </summary>
        public const string WsFrame3D = "Frame3D";
    }
}
