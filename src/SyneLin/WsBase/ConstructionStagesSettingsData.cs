/*
 * Defines data-contract payloads. Two report a message and a result for calculation and
 * synchronization events. Three are drawing setups built from WPF colors for pens, text and
 * regions. The last is a construction-stages settings record whose constructor fills in defaults.
 * Every type carries DataContract, so only properties marked DataMember are serialized.
 */
using System;
using System.Windows.Media;
using System.Runtime.Serialization;

namespace SyneLin.WsBase
{
    [DataContractAttribute]
    public class CalculationEventData
    {
        public CalculationEventData()
        {
        }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool Result { get; set; }

        [DataMember]
        public double Progress { get; set; }
    }

    [DataContractAttribute]
    public class SynchronizeEventData
    {
        public SynchronizeEventData()
        {
        }

        [DataMember]
        public string Message { get; set; }

        [DataMember]
        public bool Result { get; set; }

        [DataMember]
        public bool AskContinue { get; set; }
    }

    [DataContractAttribute]
	public class PenPictSetup
	{
        public PenPictSetup()
		{
		}

        /// <summary>
        /// Color is a WPF value type, so it is never null; an unassigned one holds all-zero
        /// channels.
        /// </summary>
        [DataMember]
        public Color Color { get; set; }
        [DataMember]
        public double Value { get; set; }
    }

    [DataContractAttribute]
    public class TextPictSetup
    {
        public TextPictSetup()
        {
        }

        [DataMember]
        public Color Color { get; set; }
        [DataMember]
        public double Height { get; set; }
    }

    [DataContractAttribute]
    public class RegionPictSetup
	{
        public RegionPictSetup()
		{
		}

        /// <summary>
        /// Outline is a nested contract, so it serializes as a child element and stays null unless
        /// assigned, because the constructor does not create it.
        /// </summary>
        [DataMember]
        public PenPictSetup Outline { get; set; }
        [DataMember]
        public Color Brush { get; set; }
	}

    [DataContractAttribute]
    public class ConstructionStagesSettingsData
    {
        /// <summary>
        /// The data-contract deserializer does not run this constructor, so these defaults apply
        /// only to instances built in code; members missing from incoming data keep zero or false,
        /// not the values set here.
        /// </summary>
        public ConstructionStagesSettingsData()  
        {
            EndOfCuring = 7;
            UseGammalt = false;
            Humidity = 0.65;
            MaxLengthZone = 1.0;
            SubintervalsPerDecade = 10;
            NonlinearCreep = false;
            InvalidGlobalTimeAxis = false;
            InvalidBeamHistory = false;
            NoTendonExclusion = false;
            Fix2DRotation = false;
            ExistPreTendon = false;
            // NaN marks these four values as unset; because NaN never equals anything, itself
            // included, callers must test them with double.IsNaN rather than ==.
            GammaC_1 = double.NaN;
            GammaC_2 = double.NaN;
            AlphaCT_91 = double.NaN;
            AlphaCT_92 = double.NaN;
        }

        /// <summary>
        /// Id and the four TypeCombi values are not set in the constructor, so they start at 0.
        /// </summary>
        [DataMember]
        public int Id { get; set; }
       
        [DataMember]
        public double EndOfCuring { get; set; }
        
        [DataMember] 
        public bool UseGammalt { get; set; }
       
        [DataMember]
        public double Humidity { get; set; }
        
        [DataMember]
        public double MaxLengthZone { get; set; }
       
        [DataMember]
        public int SubintervalsPerDecade { get; set; }
       
        [DataMember] 
        public bool NonlinearCreep { get; set; }
       
        [DataMember] 
        public bool NoTendonExclusion { get; set; }
       
        [DataMember]
        public bool InvalidGlobalTimeAxis { get; set; }
        
        [DataMember]
        public bool InvalidBeamHistory { get; set; }
        
        [DataMember] 
        public bool ExistPreTendon { get; set; }
        
        [DataMember]
        public double GammaC_1 { get; set; }
        
        [DataMember]
        public double GammaC_2 { get; set; }
        
        [DataMember]
        public double AlphaCT_91 { get; set; }
        
        [DataMember]
        public double AlphaCT_92 { get; set; }
        
        [DataMember]
        public bool Fix2DRotation { get; set; }
        
        [DataMember]
        public int TypeCombiULS { get; set; }
        
        [DataMember]
        public int TypeCombiSLSChar { get; set; }
        
        [DataMember]
        public int TypeCombiSLSFreq { get; set; }
        
        [DataMember]
        public int TypeCombiSLSQuasiP { get; set; }
    }
}
