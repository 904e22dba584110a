/*
 * Six analysis kinds, each pinned to an explicit value from 0 to 5, so reordering the members
 * keeps their numbers.
 */
namespace PrideZa.SMember.ViewModels.Ribbon;

public enum ConcreteAnalysisType
{
    LA = 0,

    GMNA = 1,

    CSFM2D = 2,

    CSFM3D = 3,

    LBA = 4,

    GMNIA = 5,
}
