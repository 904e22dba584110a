/*
 * Holds the inputs, intermediate values and results of a weld check as a DataContract property
 * bag, so a whole result can be serialized and rebuilt. Both constructors start a result with
 * CheckStatus true and empty collections, ready to be filled member by member. Apart from
 * constructor setup, no member computes or checks anything, and consistency between related values
 * is left to the code that fills them. Copy copies one instance into another through
 * CopyPropertiesFrom. WeldDataLoadLevel groups per-level nested criteria arrays with a list of
 * factors.
 */
using System;
using System.Collections.Generic;
using System.Runtime.Serialization;
using ConModeler.DataProviderService;
using CI.Connections.Data.Detailing;
using SyneLin.Connections.Data;
using SyneLin.ConnectionCalculator.FireDesign;
using PrideZa.ConnectionBasicTypes;
using PrideZa.ConnectionBasicTypes.Data;

namespace ConModeler.ConnectionPlugIn
{
    /// <summary>
    /// On the wire, members are ordered alphabetically under DataContract rules, not in declaration
    /// order. Members declared after Copy therefore serialize like the rest.
    /// </summary>
    [DataContract]
    public class WeldCheckResData : BaseCheckResData, IWeldCheckResData, IWeldFormulasContext
    {
        /// <summary>
        /// Deserialization does not run this constructor. The empty collections and CheckStatus =
        /// true exist only for instances created in code, and a deserialized object may hold null
        /// collections.
        /// </summary>
        public WeldCheckResData()
        {
            // WeldEval is an int, so zero is also what it holds when a deserialized payload lacks
            // this member.
            WeldEval = 0;

            // CheckStatus is not declared in this class and is inherited from BaseCheckResData, so
            // a new result counts as passing until some code sets it to false.
            CheckStatus = true;
            // Starting the lists empty lets code-built instances take Add calls at once without a
            // null check.
            Items = new List<int>();
            StructItems = new List<int>();
            // Only the outer dictionary is created here; each outer key needs its own inner
            // dictionary before float arrays can be stored under it.
            ForcesAllItems = new Dictionary<int, IDictionary<int, float[]>>();
            // Each entry is a double array of any length, and nothing here fixes how many values a
            // row holds.
            WeldStressDiagram = new List<double[]>();
        }

        /// <summary>
        /// Keep this in step with the parameterless constructor. It differs only in setting
        /// IsDetailingStatusOK, which the other constructor leaves false.
        /// </summary>
        public WeldCheckResData(bool det)
        {
            WeldEval = 0;

            CheckStatus = true;
            Items = new List<int>();
            StructItems = new List<int>();
            ForcesAllItems = new Dictionary<int, IDictionary<int, float[]>>();
            WeldStressDiagram = new List<double[]>();
            // This is the only place in the class that assigns IsDetailingStatusOK, apart from its
            // setter.
            IsDetailingStatusOK = det;
        }

        /// <summary>
        /// Every property below is a plain auto-property with no validation, so negative, zero or
        /// NaN values are stored exactly as given.
        /// </summary>
        [DataMember]
        public string JoinedItemName { get; set; }

        /// <summary>
        /// DesignedThickness and Thickness are separate values, and nothing here keeps them
        /// related.
        /// </summary>
        [DataMember]
        public double DesignedThickness { get; set; }

        [DataMember]
        public double Thickness { get; set; }

        [DataMember]
        public double LegSize { get; set; }

        [DataMember]
        public double MaxEquivalentStress { get; set; }

        [DataMember]
        public double EquivalentStressResistance { get; set; }

        [DataMember]
        public double SigmaPerpendicular { get; set; }

        [DataMember]
        public double SigmaPerpendicularMax { get; set; }

        [DataMember]
        public double SigmaPerpendicularResistance { get; set; }

        /// <summary>
        /// The three unity-check values are stored independently, and no overall maximum is derived
        /// from them in this class.
        /// </summary>
        [DataMember]
        public double UnityCheckStress { get; set; }

        [DataMember]
        public double UnityCheckWeld { get; set; }

        [DataMember]
        public double UnityCheckBaseMetal { get; set; }

        [DataMember]
        public string MaterialName { get; set; }

        /// <summary>
        /// This has no DataMember attribute, so it is dropped on serialization. WeldType2 is the
        /// serialized weld type.
        /// </summary>
        [Obsolete]
        public string WeldType { get; set; }

        /// <summary>
        /// As an enum, WeldType2 holds one of the fixed WeldTypeCode values rather than free text.
        /// </summary>
        [DataMember]
        public WeldTypeCode WeldType2 { get; set; }

        [DataMember]
        public bool WeldWithContact { get; set; }

        /// <summary>
        /// Items and StructItems can be replaced through their setters with any IList&lt;int&gt;,
        /// including null.
        /// </summary>
        [DataMember]
        public IList<int> Items { get; set; }

        [DataMember]
        public IList<int> StructItems { get; set; }

        [DataMember]
        public double Tauy { get; set; }

        [DataMember]
        public double Taux { get; set; }

        [DataMember]
        public double Tauxwf { get; set; }

        [DataMember]
        public double Sigmawf { get; set; }

        [DataMember]
        public double WeldArea { get; set; }

        [DataMember]
        public double Length { get; set; }

        [DataMember]
        public double LengthElem { get; set; }

        /// <summary>
        /// The outer key selects an inner dictionary, whose own int key selects a float array.
        /// </summary>
        [DataMember]
        public IDictionary<int, IDictionary<int, float[]>> ForcesAllItems { get; set; }

        [DataMember]
        public List<double[]> WeldStressDiagram { get; set; }

        [DataMember]
        public double GammaM0 { get; set; }

        [DataMember]
        public double GammaM2 { get; set; }

        [DataMember]
        public double GammaMfi { get; set; }

        [DataMember]
        public double kwTheta { get; set; }

        [DataMember]
        public double MaterialFu { get; set; }

        [DataMember]
        public double BetaW { get; set; }

        [DataMember]
        public double Rnd { get; set; }

        [DataMember]
        public double Fn { get; set; }

        [DataMember]
        public double PlasticStrain { get; set; }


        /// <summary>
        /// Neither constructor assigns any of the members from here to Copy except
        /// IsDetailingStatusOK, which only the bool constructor sets.
        /// </summary>
        [DataMember]
        public int WeldEval { get; set; }

        [DataMember]
        public double PlasticCapacity { get; set; }

        [DataMember]
        public double PlasticCapacityArea { get; set; }

        [DataMember]
        public double PlasticCapacityAreaVal { get; set; }

        /// <summary>
        /// False unless the bool constructor sets it. Neither constructor sets
        /// IsDetailingStatusForReportOK.
        /// </summary>
        [DataMember]
        public bool IsDetailingStatusOK { get; set; }

        /// <summary>
        /// This flag is independent of IsDetailingStatusOK, so the two can differ.
        /// </summary>
        [DataMember]
        public bool IsDetailingStatusForReportOK { get; set; }

        [DataMember]
        public double theta { get; set; }

        [DataMember]
        public bool IsClosedWeld { get; set; }

        [DataMember]
        public bool IsButtWeldThatMayFail { get; set; }

        [DataMember]
        public bool UseDirectionalStrengthIncrease { get; set; }

        /// <summary>
        /// The property shares its name with its type; C# allows this, and WeldCheckMethodHK.X in
        /// this class still resolves to the enum member.
        /// </summary>
        [DataMember]
        public WeldCheckMethodHK WeldCheckMethodHK { get; set; }

        [DataMember]
        public double PhiW { get; set; }

        [DataMember]
        public double OmegaW { get; set; }

        [DataMember]
        public double Fuw { get; set; }

        /// <summary>
        /// ChecksNonconformities and DetailingChecksWeld share a type but are separate members, so
        /// each must be assigned on its own.
        /// </summary>
        [DataMember]
        public DetailingChecksWeld ChecksNonconformities { get; set; }

        [DataMember]
        public DetailingChecksWeld DetailingChecksWeld { get; set; }

        [DataMember]
        public double WeldResistance { get; set; }

        [DataMember]
        public double WeldElemArea { get; set; }

        [DataMember]
        public double Xu { get; set; }

        [DataMember]
        public double ThetaWeld { get; set; }

        /// <summary>
        /// AiscDirectionalStrengthIncrease and UseDirectionalStrengthIncrease are separate flags
        /// that nothing here keeps in step.
        /// </summary>
        [DataMember]
        public bool AiscDirectionalStrengthIncrease { get; set; }


        [DataMember]
        public double Mw { get; set; }

        [DataMember]
        public double FusionAreaElem { get; set; }

        [DataMember]
        public double FuBaseMetal { get; set; }

        [DataMember]
        public double BaseMetalResistance { get; set; }

        [DataMember]
        public double Theta1Weld { get; set; }

        [DataMember]
        public double Theta2Weld { get; set; }

        [DataMember]
        public double FnWeld { get; set; }

        /// <summary>
        /// The reduced lengths sit beside Length and LengthElem, and nothing here derives one from
        /// the other.
        /// </summary>
        [DataMember]
        public double LengthElemReduced { get; set; }

        [DataMember]
        public double LengthReduced { get; set; }

        [DataMember]
        public double BetaF_SNIP { get; set; }

        [DataMember]
        public double BetaZ_SNIP { get; set; }

        [DataMember]
        public double Rwf_SNIP { get; set; }

        [DataMember]
        public double Rwz_SNIP { get; set; }

        [DataMember]
        public double GammaC { get; set; }

        [DataMember]
        public double GammaWm_SNIP { get; set; }

        [DataMember]
        public double Fexx { get; set; }

        [DataMember]
        public double Fnbm { get; set; }

        [DataMember]
        public double Awe { get; set; }

        [DataMember]
        public double Abm { get; set; }

        /// <summary>
        /// Unlike the numeric members around it, BaseMetalCapacity is a bool flag.
        /// </summary>
        [DataMember]
        public bool BaseMetalCapacity { get; set; }

        [DataMember]
        public double BetaF_CHN { get; set; }

        [DataMember]
        public bool IsButtWeld { get; set; }
        [DataMember]
        public double GammaMw_IS { get; set; }

        [DataMember]
        public double WeldLongitudinalForce { get; set; }

        [DataMember]
        public double WeldTransversalForce { get; set; }

        [DataMember]
        public double WeldLongitudinalResistance { get; set; }

        [DataMember]
        public double WeldTransversalResistance { get; set; }

        [DataMember]
        public double WeldTheta_HK { get; set; }

        [DataMember]
        public double WeldCoeffK_HK { get; set; }

        [DataMember]
        public bool IsWeldDesignStrengthTableValue { get; set; }
                              
        [DataMember]
        public bool IsEcenWeldMaterialAndElectrode { get; set; }
                              
        [DataMember]                      
        public double Ue { get; set; }
                              
        [DataMember]
        public double Us { get; set; }

        /// <summary>
        /// WeldPositionSNIP and WeldingTypeSNIP each share their type's name, the same pattern as
        /// WeldCheckMethodHK.
        /// </summary>
        [DataMember]
        public WeldPositionSNIP WeldPositionSNIP { get; set; }

        [DataMember]
        public WeldingTypeSNIP WeldingTypeSNIP { get; set; }

        /// <summary>
        /// Copies the values of from into the existing instance to. The target is the second
        /// argument.
        /// </summary>
        public static void Copy(WeldCheckResData from, WeldCheckResData to)
        {
            // The work is delegated to CopyPropertiesFrom called on the target, so which members
            // get copied is decided there and not in this class.
            to.CopyPropertiesFrom(from);
        }

        /// <summary>
        /// FireTemperature is stored whether or not FireDesign is true, since nothing here links
        /// the two.
        /// </summary>
        [DataMember]
        public double FireTemperature { get; set; }
        [DataMember]
        public bool FireDesign { get; set; }
        /// <summary>
        /// IsHorizontalTying is a plain flag that neither constructor assigns, so a new instance
        /// holds false.
        /// </summary>
        [DataMember]
        public bool IsHorizontalTying { get; set; }
    }

    /// <summary>
    /// There is no constructor, so both collections are null until assigned, whether the object is
    /// built in code or deserialized.
    /// </summary>
    [DataContract]
    public class WeldDataLoadLevel
    {
        /// <summary>
        /// The nesting is two int keys leading to a list of float arrays, one level deeper than
        /// ForcesAllItems in WeldCheckResData.
        /// </summary>
        [DataMember]
        public IDictionary<int, IDictionary<int, IList<float[]>>> WeldCriterias { get; set; }
        /// <summary>
        /// Nothing here ties the number of Factors to the number of WeldCriterias entries.
        /// </summary>
        [DataMember]
        public IList<double> Factors { get; set; }
    }
}
