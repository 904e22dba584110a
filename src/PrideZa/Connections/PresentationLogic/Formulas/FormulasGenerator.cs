using System.Collections.Generic;
using System.Globalization;
using System.Windows;
using System.Windows.Data;
using CI.Connections.Data.Detailing;
using GALVENO.StructModel.CodeEditions;
using PrideZa.ConnectionBasicTypes;
using PrideZa.Connections.PresentationLogic.Detailing;
using PrideZa.ReportTools;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;

namespace PrideZa.Connections.PresentationLogic.Formulas
{
	/// <summary>
	/// Base of the report's check formula generators: the generator of PrideZa.ConnectionBasicTypes
	/// with the code edition and the code reference provider the code object factories hand it.
	/// </summary>
	public abstract class FormulasGenerator : PrideZa.ConnectionBasicTypes.Check.Formulas.FormulasGenerator, IFormulaStringUtil
	{
		public ICodeEditionData CodeEditionData { get; set; }

		public ICodeReferenceProvider CodeReferenceProvider { get; set; }

		/// <summary>
		/// Unit label of <paramref name="converter"/> as HTML, the way InitializeFormulaUnitStr reads
		/// the unit strings.
		/// </summary>
		public static string GetUnitString(IValueConverter converter)
		{
			CultureInfo culture = Application.Current != null ? Application.Current.Dispatcher.Thread.CurrentCulture : new CultureInfo("en-EN");
			return converter.Convert(1d, typeof(string), "htmlSign", culture)?.ToString();
		}

		/// <summary>
		/// The shared unit converters of the base generator, read through the instance as the report's
		/// formulas do.
		/// </summary>
		public new IUnitConverterWrapper UnitConverterWrapper => PrideZa.ConnectionBasicTypes.Check.Formulas.FormulasGenerator.UnitConverterWrapper;

		/// <summary>
		/// Unit label of the check values as HTML, read the way InitializeFormulaUnitStr reads the others.
		/// </summary>
		public string CheckValueUnitStr => GetUnitString(UnitConverterWrapper.CheckValueConverter);

		/// <summary>
		/// Unit label of a force per length (weld line forces): the force/length unit the base reads
		/// as <see cref="PrideZa.ConnectionBasicTypes.Check.Formulas.FormulasGenerator.AxialStiffnessUnitStr"/>.
		/// </summary>
		public string ForcePerLengthUnitStr => AxialStiffnessUnitStr;

		/// <summary>
		/// Explanation followed by the citation the code reference provider gave (already resolved);
		/// with no citation the explanation alone.
		/// </summary>
		public string GetExplanationSupplementedByCodeReference(string explanation, string codeReference)
		{
			return string.IsNullOrEmpty(codeReference) ? explanation : explanation + " " + codeReference;
		}

		/// <summary>
		/// Whether <paramref name="unitConverterWrapper"/> shows lengths in metric units: 1 m shown as
		/// an exact power of ten (1, 1000, 0.001) is metric, imperial factors such as 3.28 are not.
		/// </summary>
		public static bool AreUnitsMetric(IUnitConverterWrapper unitConverterWrapper)
		{
			double.TryParse(ResultsConverter(unitConverterWrapper.LengthConverter, 1.0), out double d);
			return int.TryParse(System.Math.Log10(d).ToString(), out _);
		}

		/// <summary>
		/// Clauses for the detailing messages: none here (the messages go out without a clause);
		/// a code's generator may override it to name its clauses.
		/// </summary>
		protected virtual IDetailingCodeReference InitializeDetailingCodeReference() => new NoClause();

		private sealed class NoClause : IDetailingCodeReference
		{
			public string GetReference(IDetailingChecks detailingChecks, IDetailingCheck detailingCheck) => string.Empty;
		}

		/// <summary>
		/// Puts the failing-check messages, one paragraph each, ahead of the formula text already in
		/// <paramref name="texGenerator"/>.
		/// </summary>
		public static void InsertFailingInfoBeforeFormulas(IEnumerable<string> failingInfo, TexGenerator texGenerator)
		{
			FormulasBlock formulasBlock = new FormulasBlock();
			foreach (string message in failingInfo)
			{
				formulasBlock.NewPlainHtml(message, false, EquationPart.Right, "div");
				formulasBlock.NewBlankLine();
			}

			texGenerator.CalcDescription.Insert(0, formulasBlock.GetFormulasBlock());
		}
	}
}
