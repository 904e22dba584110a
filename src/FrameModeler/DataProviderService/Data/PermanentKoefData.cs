using System.Runtime.Serialization;

namespace FrameModeler.DataProviderService.Data
{
    /// <summary>
    /// Partial factors of the Pilo permanent loads: favourable and unfavourable gamma G and the
    /// reduction factor dzeta.
    /// </summary>
    [DataContract]
    public class PermanentKoefData
    {
        [DataMember]
        public int Id { get; set; }

        [DataMember]
        public double GammaGInf { get; set; }

        [DataMember]
        public double GammaGSup { get; set; }

        [DataMember]
        public double Dzeta { get; set; }
    }
}
