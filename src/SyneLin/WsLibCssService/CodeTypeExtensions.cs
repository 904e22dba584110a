using SyneLin.OpenModel;

namespace SyneLin.WsLibCssService
{
    /// <summary>Facts derived from a design code.</summary>
    public static class CodeTypeExtensions
    {
        /// <summary>The country (or code family) whose library items the design code uses.</summary>
        public static CountryCode GetCountryCode(this CodeType codeType)
        {
            switch (codeType)
            {
                case CodeType.AISC:
                case CodeType.ASD:
                    return CountryCode.American;
                case CodeType.CAN:
                    return CountryCode.Canada;
                case CodeType.AUS:
                case CodeType.EuroCode_AUS:
                    return CountryCode.Australia;
                case CodeType.RUS:
                    return CountryCode.RUS;
                case CodeType.CHN:
                    return CountryCode.CHN;
                case CodeType.IND:
                    return CountryCode.India;
                case CodeType.HKG:
                    return CountryCode.HKG;
                case CodeType.SIA:
                    return CountryCode.SIA;
                case CodeType.EurocodeCenEnNl:
                    return CountryCode.Netherlands;
                case CodeType.EurocodeCenEnFr:
                    return CountryCode.FR;
                case CodeType.EurocodeCenEnDe:
                    return CountryCode.DE;
                case CodeType.EN1993_NA_UK:
                    return CountryCode.GB;
                case CodeType.CUSTOM:
                case CodeType.UNKNOWN:
                    return CountryCode.None;
                default:
                    return CountryCode.ECEN;
            }
        }

        /// <summary>The country of the design code in the form of CI.CountryCode; SIA goes with GBR, as the material converter pairs them.</summary>
        public static CI.CountryCode ToCountryCode(this CodeType codeType)
        {
            switch (codeType.GetCountryCode())
            {
                case CountryCode.American:
                    return CI.CountryCode.USA;
                case CountryCode.Canada:
                    return CI.CountryCode.CAN;
                case CountryCode.Australia:
                    return CI.CountryCode.AUS;
                case CountryCode.RUS:
                    return CI.CountryCode.RUS;
                case CountryCode.CHN:
                    return CI.CountryCode.CHN;
                case CountryCode.India:
                    return CI.CountryCode.IND;
                case CountryCode.HKG:
                    return CI.CountryCode.HKG;
                case CountryCode.SIA:
                    return CI.CountryCode.GBR;
                case CountryCode.None:
                    return CI.CountryCode.Unknown;
                default:
                    return CI.CountryCode.EUR;
            }
        }

        /// <summary>Whether the code gives the size of a fillet weld by its throat thickness (a) rather than its leg: the Eurocode family and SIA 263.</summary>
        public static bool UsesThroatThicknessOfFilletWeld(this CodeType codeType)
        {
            return codeType.UsesAutomaticWeld() || codeType.GetCountryCode() == CountryCode.SIA;
        }

        /// <summary>
        /// Whether the code takes the weld material from the welded parts (the Eurocode family, where the weld
        /// strength follows the weaker base metal), so a weld may be left on the automatic material.
        /// </summary>
        public static bool UsesAutomaticWeld(this CodeType codeType)
        {
            switch (codeType.GetCountryCode())
            {
                case CountryCode.ECEN:
                case CountryCode.Netherlands:
                case CountryCode.FR:
                case CountryCode.DE:
                case CountryCode.GB:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Whether the connection report has anchor check formulas for the code: the codes whose report
        /// formula factory builds anchor formulas (Hong Kong's has none).
        /// </summary>
        public static bool IsCheckOfAnchorsImplemented(this CodeType codeType)
        {
            switch (codeType)
            {
                case CodeType.ECEN:
                case CodeType.AISC:
                case CodeType.CAN:
                case CodeType.AUS:
                case CodeType.RUS:
                case CodeType.CHN:
                case CodeType.IND:
                    return true;
                default:
                    return false;
            }
        }

        /// <summary>
        /// Name of the code's standard as the project data shows it (the caption of its code family);
        /// a code without a caption is named by its own name.
        /// </summary>
        public static string GetCodeName(this CodeType codeType)
        {
            switch (codeType.GetCountryCode())
            {
                case CountryCode.ECEN:
                    return SyneLin.WsBase.Properties.Resources.ProjectData_CountryCodeECEN;
                case CountryCode.American:
                    return SyneLin.WsBase.Properties.Resources.ProjectData_CountryCodeAmerican;
                case CountryCode.Canada:
                    return SyneLin.WsBase.Properties.Resources.ProjectData_CountryCodeCanadian;
                case CountryCode.Australia:
                    return SyneLin.WsBase.Properties.Resources.ProjectData_CountryCodeAUS;
                case CountryCode.RUS:
                    return SyneLin.WsBase.Properties.Resources.ProjectData_CountryCodeRUS;
                case CountryCode.CHN:
                    return SyneLin.WsBase.Properties.Resources.ProjectData_CountryCodeCHN;
                case CountryCode.India:
                    return SyneLin.WsBase.Properties.Resources.ProjectData_CountryCodeIND;
                case CountryCode.HKG:
                    return SyneLin.WsBase.Properties.Resources.ProjectData_CountryCodeHKG;
                default:
                    return codeType.ToString();
            }
        }

        /// <summary>Whether prequalified connections (ANSI/AISC 358) are checked under the code.</summary>
        public static bool IsPrequalifiedConnectionEnabled(this CodeType codeType)
        {
            return codeType == CodeType.AISC;
        }
    }
}
