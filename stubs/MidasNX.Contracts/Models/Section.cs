// Stands in for the MIDAS NX API's section records (host program's API, not rebuilt).
namespace MidasNX.Contracts.Models
{
    public class Section
    {
        public string SECT_NAME { get; set; }

        /// <summary>Section type, e.g. "DBUSER" for a user section given by its shape dimensions.</summary>
        public string SECTTYPE { get; set; }

        public SectionBefore SECT_BEFORE { get; set; }
    }

    public class SectionBefore
    {
        public int DATATYPE { get; set; }

        /// <summary>Shape code, e.g. "H", "C", "B", "P", "L".</summary>
        public string SHAPE { get; set; }

        public SectionI SECT_I { get; set; }
    }

    /// <summary>Shape dimensions of a section; the callers here read none of them.</summary>
    public class SectionI
    {
    }
}
