namespace SyneLin.Connections.Data
{
    using System;

    /// <summary>
    /// Begin is 0 and End is 1, the reverse of AddedMemberPartCode.
    /// </summary>
    [Serializable]
    public enum CutPart : int
    {
        /// <summary>
        /// cut at begin node
        /// </summary>
        Begin = 0,
        /// <summary>
        /// cut at end node
        /// </summary>
        End = 1,
        Front = 2, Back = 3, Keep = 4, Cut = 5
    }
}
