using System.Globalization;
using System.Windows;
using System.Windows.Data;
using GALVENO.StructModel.CodeEditions;
using PrideZa.SteelCommon.PresentationLogic.CodeReferences.Providers;

namespace PrideZa.Connections.PresentationLogic.Formulas
{
	/// <summary>
	/// Base of the report's check formula generators: the generator of PrideZa.ConnectionBasicTypes
	/// with the code edition and the code reference provider the code object factories hand it.
	/// </summary>
	public abstract class FormulasGenerator : PrideZa.ConnectionBasicTypes.Check.Formulas.FormulasGenerator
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
	}
}
