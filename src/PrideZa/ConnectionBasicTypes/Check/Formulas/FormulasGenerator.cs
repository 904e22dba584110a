/*
 * Abstract base for classes that turn check results into formula text: each subclass implements
 * GetFormulas, and the base supplies unit labels, value formatting, html message blocks and
 * code-reference lookups. Every conversion goes through the static UnitConverterWrapper, which all
 * instances share, and uses the culture from GetCultureInfo. UnitConverterWrapper must be assigned
 * before InitializeFormulaUnitStr, ToStr or AreUnitsMetric run, and InitializeFormulaUnitStr must
 * run before the unit label properties are read. InsertFailingInfoBeforeFormulas needs
 * texGenerator to be set, and the code-reference methods read CodeReferenceManager.
 */
using SyneLin.Connections.Data;
using SyneLin.WsLibCssService;
using System;
using System.Collections.Generic;
using System.Globalization;
using System.Resources;
using System.Windows;
using System.Windows.Data;

namespace PrideZa.ConnectionBasicTypes.Check.Formulas
{
    using PrideZa.ReportTools;
    public abstract class FormulasGenerator : IFormulaStringUtil
    {
        /// <summary>
        /// Per-instance map from string keys to WPF value converters; each generator starts with an
        /// empty map.
        /// </summary>
        public IDictionary<string, IValueConverter> converterDict = new Dictionary<string, IValueConverter>();

        /// <summary>
        /// Static, so one wrapper serves every generator instance and the static ResultsConverter
        /// and AreUnitsMetric; each of those dereferences it without a null check.
        /// </summary>
        public static IUnitConverterWrapper UnitConverterWrapper { get; set; }

        /// <summary>
        /// Each subclass builds its formula output for one check result here.
        /// </summary>
        public abstract string GetFormulas(IBaseCheckResData results);

        /// <summary>
        /// InsertFailingInfoBeforeFormulas writes into this generator's CalcDescription, so it must
        /// be set before that method is called.
        /// </summary>
        public TexGenerator texGenerator { get; set; }

        #region Units from geometry

        /// <summary>
        /// The unit label properties stay null until InitializeFormulaUnitStr fills them.
        /// </summary>
        public string ForceUnitStr { get; set; }

        public string MomentUnitStr { get; set; }

        public string StressUnitStr { get; set; }

        public string ThicknessUnitStr { get; set; }

        public string LengthUnitStr { get; set; }

        public string Length3UnitStr { get; set; }

        public string Length4UnitStr { get; set; }

        public string AreaUnitStr { get; set; }

        public string AngleUnitStr { get; set; }

        public string AxialStiffnessUnitStr { get; set; }

        public string TemperatureUnitStr { get; set; }

        #endregion

        #region Others units

        public string GeometryLengthUnitStr { get; set; }

        public string MassToVolumeUnitStr { get; set; }

        public string ShortTimeUnitStr { get; set; }

        #endregion

        public CodeType CodeType { get; set; }

        /// <summary>
        /// Its entries are format strings for string.Format; when it is null, every code-reference
        /// lookup returns an empty string.
        /// </summary>
        public ResourceManager CodeReferenceManager { get; set; }

        /// <summary>
        ///     Init FormulaStr
        ///     Within this method, all units are written as a string to the relevant strings
        ///     e.g. thicknessOfPlateUnitStr
        /// </summary>
        public void InitializeFormulaUnitStr()
        {
            // Converting the value 1 with the "htmlSign" parameter asks each converter for its
            // unit label; the ?. leaves a property null when a converter returns null.
            ForceUnitStr = UnitConverterWrapper.ForceConverter.Convert(1d, typeof(string), "htmlSign", GetCultureInfo())?.ToString();
            MomentUnitStr = UnitConverterWrapper.BendMomentConverter.Convert(1d, typeof(string), "htmlSign", GetCultureInfo())?.ToString();
            StressUnitStr = UnitConverterWrapper.StressConverter.Convert(1d, typeof(string), "htmlSign", GetCultureInfo())?.ToString();
            ThicknessUnitStr = UnitConverterWrapper.ThicknessConverter.Convert(1d, typeof(string), "htmlSign", GetCultureInfo())?.ToString();
            LengthUnitStr = UnitConverterWrapper.LengthConverter.Convert(1d, typeof(string), "htmlSign", GetCultureInfo())?.ToString();
            Length3UnitStr = UnitConverterWrapper.ConverterLLL.Convert(1d, typeof(string), "htmlSign", GetCultureInfo())?.ToString();
            Length4UnitStr = UnitConverterWrapper.ConverterLLLL.Convert(1d, typeof(string), "htmlSign", GetCultureInfo())?.ToString();
            AreaUnitStr = UnitConverterWrapper.AreaConverter.Convert(1d, typeof(string), "htmlSign", GetCultureInfo())?.ToString();
            AngleUnitStr = UnitConverterWrapper.AngleConverter.Convert(1d, typeof(string), "htmlSign", GetCultureInfo())?.ToString();
            AxialStiffnessUnitStr = UnitConverterWrapper.F_LConverter.Convert(1d, typeof(string), "htmlSign", GetCultureInfo())?.ToString();
            TemperatureUnitStr = UnitConverterWrapper.TemperatureConverter.Convert(1d, typeof(string), "htmlSign", GetCultureInfo())?.ToString();
            GeometryLengthUnitStr = UnitConverterWrapper.GeometryLengthConverter.Convert(1d, typeof(string), "htmlSign", GetCultureInfo())?.ToString();
            MassToVolumeUnitStr = UnitConverterWrapper.MassToVolumeConverter.Convert(1d, typeof(string), "htmlSign", GetCultureInfo())?.ToString();
            ShortTimeUnitStr = UnitConverterWrapper.ShortTimeConverter.Convert(1d, typeof(string), "htmlSign", GetCultureInfo())?.ToString();
        }

        /// <summary>
        /// Gets the application CultureInfo.
        /// </summary>
        /// <returns>A CultureInfo containing the language and locale to use.</returns>
        private static CultureInfo GetCultureInfo()
        {
            // Without a running WPF application, as in tests or batch runs, there is no dispatcher
            // to read a culture from.
            if (Application.Current != null)
            {
                // Uses the culture of the UI dispatcher thread, so text built on a worker thread
                // still follows the application's culture.
                return Application.Current.Dispatcher.Thread.CurrentCulture;
            }
            return new CultureInfo("en-EN");
        }
        
        /// <inheritdoc />
        public string ToStr(double value, ConverterType converterType)
        {
            // Picks the shared converter that matches the requested quantity.
            IValueConverter converter = null;
            switch (converterType)
            {
                case ConverterType.eThickness:
                    converter = UnitConverterWrapper.ThicknessConverter;
                    break;
                case ConverterType.eLenght:
                    converter = UnitConverterWrapper.LengthConverter;
                    break;
                case ConverterType.eLenght3:
                    converter = UnitConverterWrapper.ConverterLLL;
                    break;
                case ConverterType.eLenght4:
                    converter = UnitConverterWrapper.ConverterLLLL;
                    break;
                case ConverterType.eArea:
                    converter = UnitConverterWrapper.AreaConverter;
                    break;
                case ConverterType.eAngle:
                    converter = UnitConverterWrapper.AngleConverter;
                    break;
                case ConverterType.eForceConverter:
                    converter = UnitConverterWrapper.ForceConverter;
                    break;
                case ConverterType.eMomentConverter:
                    converter = UnitConverterWrapper.BendMomentConverter;
                    break;
                case ConverterType.eStressConverter:
                    converter = UnitConverterWrapper.StressConverter;
                    break;
                case ConverterType.eStiffness:
                    converter = UnitConverterWrapper.F_LConverter;
                    break;
                case ConverterType.eCoeff:
                    converter = UnitConverterWrapper.CoeffConverter;
                    break;
                // Skips all converters and formats with the calling thread's culture rather than
                // GetCultureInfo.
                case ConverterType.eCoeff_150:
                    return value.ToString();
                case ConverterType.eTemperature:
                    converter = UnitConverterWrapper.TemperatureConverter;
                    break;
                case ConverterType.eGeometryLength:
                    converter = UnitConverterWrapper.GeometryLengthConverter;
                    break;
                case ConverterType.eMassToVolume:
                    converter = UnitConverterWrapper.MassToVolumeConverter;
                    break;
                case ConverterType.eShortTimeConverter:
                    converter = UnitConverterWrapper.ShortTimeConverter;
                    break;
                default:
                    // Unlisted enum values leave the converter null, which makes the method return
                    // null instead of a string.
                    converter = null;
                    break;
            }

            if (converter != null)
            {
                // Converts from the SI value to the displayed unit and culture.
                return FormulasGenerator.ResultsConverter(converter, value);
            }
            else
            {
               
                 return null;
            }
        }

        public string ToStr(double value, bool rounding = true)
        {
            // Without rounding, the value keeps its full default formatting in the application
            // culture.
            if (!rounding)
            {
                return value.ToString(GetCultureInfo());
            }
            // Whole numbers keep one decimal: 3.0 gives "3.0". Other values get two decimals with
            // trailing zeros trimmed: 2.456 gives "2.46", and 2.5 gives "2.50", which becomes
            // "2.5".
            if (value == (int)value)
            {
                return value.ToString("F1", GetCultureInfo());
            }
            return value.ToString("F2", GetCultureInfo()).TrimEnd('0');
        }

        /// <summary>
        ///     Converts value in SI unit to displayed units using wpfConverter
        /// </summary>
        /// <param name="currentConverter">converter</param>
        /// <param name="value">value in SI unit</param>
        /// <returns>displayed result as a string value</returns>
        public static string ResultsConverter(IValueConverter currentConverter, double value)
        {
            // A null converter parameter makes the converter format the value itself, unlike the
            // "htmlSign" label lookup in InitializeFormulaUnitStr.
            return currentConverter.Convert(value, typeof(string), null, GetCultureInfo()).ToString();
        }

        /// <summary>
        ///     Determines the units system.
        /// </summary>
        /// <returns><c>true</c> if SI; otherwise, <c>false</c>.</returns>
        public static bool AreUnitsMetric()
        {
            double d;
            // Converts one SI length into the displayed unit; if the text does not parse, d stays
            // 0.
            double.TryParse(ResultsConverter(UnitConverterWrapper.LengthConverter, 1.0), out d);

            int unitExponentOfTen;
            // The units count as metric only when log10 of that number is a whole number. "1000"
            // gives 3, which parses, so the result is true. "39.37" gives about 1.595, which does
            // not parse, so the result is false. A d of 0 gives negative infinity, which also
            // fails.
            return int.TryParse(Math.Log10(d).ToString(), out unitExponentOfTen);
        }

        protected string GetFormulasInfoMessage(string title, string message, string reference = null)
        {
            // Builds a header with an optional reference, a blank line, the message as a span on
            // the right side, the block's explanations and a closing blank line, then returns the
            // markup.
            FormulasBlock formulasBlock = new FormulasBlock();
            formulasBlock.NewHeader(title, reference);
            formulasBlock.NewBlankLine();
            formulasBlock.NewPlainHtml(message, false, EquationPart.Right, "span");

            formulasBlock.GetExplanations();

            formulasBlock.NewBlankLine();
            return formulasBlock.GetFormulasBlock();
        }

        protected void InsertFailingInfoBeforeFormulas(List<string> failingInfo)
        {
            FormulasBlock formulasBlock = new FormulasBlock();
            // Each message becomes its own div followed by a blank line.
            foreach (var message in failingInfo)
            {
                formulasBlock.NewPlainHtml(message, false, EquationPart.Right, "div");
                formulasBlock.NewBlankLine();
            }
            // Inserting at position 0 puts the failure notes ahead of any description already
            // written.
            texGenerator.CalcDescription.Insert(0, formulasBlock.GetFormulasBlock());
        }

        #region Code References

        public string GetCodeReferenceString(string codeReferenceString, params string[] translatedSpecifications)
        {
            // Uses this generator's CodeReferenceManager, so an unset manager, an empty key or a
            // missing resource all give an empty string.
            return CodeReferencesHelper.GetCodeReferenceString(CodeReferenceManager, codeReferenceString, translatedSpecifications);
        }

        public string GetExplanationWithCodeReference(string explanationString, string codeReferenceString, params string[] translatedSpecifications)
        {
            if (!string.IsNullOrEmpty(codeReferenceString))
            {
                return explanationString + " " + GetCodeReferenceString(codeReferenceString, translatedSpecifications);
            }

            return explanationString;
        }

        #endregion Code References
    }

    /// <summary>
    /// Interface for formula string manipulation
    /// </summary>
    public interface IFormulaStringUtil
    {
        // Units from geometry

        string ForceUnitStr { get; set; }

        string MomentUnitStr { get; set; }

        string StressUnitStr { get; set; }

        string LengthUnitStr { get; set; }

        string Length3UnitStr { get; set; }

        string Length4UnitStr { get; set; }

        string AreaUnitStr { get; set; }

        string AngleUnitStr { get; set; }

        string AxialStiffnessUnitStr { get; set; }

        string TemperatureUnitStr { get; set; }

        // Others units

        string GeometryLengthUnitStr { get; set; }

        string MassToVolumeUnitStr { get; set; }

        string ShortTimeUnitStr { get; set; }

        /// <summary>
        /// Converts raw value to concrete unit set in the application
        /// </summary>
        /// <param name="value">Raw value</param>
        /// <param name="rounding">Whether the value is rounded</param>
        /// <returns>Value in desired unit</returns>
        string ToStr(double value, bool rounding = true);


        /// <summary>
        /// Converts raw value to concrete unit set in the application
        /// </summary>
        /// <param name="value">Raw value</param>
        /// <param name="converterType">ConverterType.eThickness</param>
        /// <returns>Value in desired unit</returns>
        string ToStr(double value, ConverterType converterType);

        /// <summary>
        /// In FormulasGenerator this resolves the key through its resource manager and formats it
        /// with the specifications in their given order.
        /// </summary>
        string GetCodeReferenceString(string codeReferenceString, params string[] translatedSpecifications);

        string GetExplanationWithCodeReference(string explanationString, string codeReferenceString, params string[] translatedSpecifications);
    }
}
