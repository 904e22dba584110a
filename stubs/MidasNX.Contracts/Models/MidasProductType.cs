// Stands in for the MIDAS NX API's product kind (host program's API, not rebuilt).
namespace MidasNX.Contracts.Models
{
    public enum MidasProductType
    {
        MidasCivil,
        MidasGen,
    }
}
