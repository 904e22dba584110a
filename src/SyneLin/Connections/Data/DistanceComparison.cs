/*
 * Serializable comparison codes for distances and sides; with no explicit numbers, the members
 * take the values 0 through 6 in declaration order.
 */
namespace SyneLin.Connections.Data
{
    using System;

    [Serializable]
    public enum DistanceComparison
    {
        Closer,
        Farther,
        Same,
        Positive, Negative, m_dc_Left, m_dc_Right
    }
}
