/*
 * Exposes a member's orientation as three vectors stored component by component: DirVect, LCSY and
 * LCSZ. Each of the nine components has its own setter, so nothing in this contract keeps the
 * vectors normalized or perpendicular to each other.
 */
namespace SyneLin.Connections.Data
{
    /// <summary>
    /// Describes member orientation in global coordinate system
    /// </summary>
    public interface ILcsMemberData
    {
        double DirVectX { get; set; }

        double DirVectY { get; set; }

        double DirVectZ { get; set; }

        double LCSYVectX { get; set;  }

        double LCSYVectY { get; set;  }

        double LCSYVectZ { get; set; }

        double LCSZVectX { get; set; }

        double LCSZVectY { get; set; }

        double LCSZVectZ { get; set; }
    }
}
