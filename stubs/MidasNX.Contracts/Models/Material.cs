// Stands in for the MIDAS NX API's material record (host program's API, not rebuilt).
namespace MidasNX.Contracts.Models
{
    public class Material
    {
        /// <summary>Material type, e.g. "CONC" or "STEEL".</summary>
        public string TYPE { get; set; }

        public string NAME { get; set; }
    }
}
