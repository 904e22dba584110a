using System;
using System.Windows.Data;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Libraries.Material.SIA;
using GALVENO.UI.StructModel.Libraries.Properties;

namespace GALVENO.UI.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Value converter for <see cref="IMatPrestressSteelSIA"/> object.
	/// </summary>
	[ValueConversion (typeof(IMatPrestressSteelSIA), typeof(String))]
	class MatPrestressSteelSIABlockConverter : IValueConverter
	{
		#region  IValueConverter Members

		/// <summary>
		/// Converts a value.
		/// </summary>
		/// <param name="value"> The value that is produced by the binding target. </param>
		/// <param name="targetType"> The type to convert to. </param>
		/// <param name="parameter"> The converter parameter to use. </param>
		/// <param name="culture"> The culture to use in the converter. </param>
		/// <returns>
		/// A converted value. If the method returns null, the valid null value is used.
		/// </returns>
		public object Convert ( object value , Type targetType , object parameter , System.Globalization.CultureInfo culture )
		{
			// Anything that is not an IMatPrestressSteelSIA, including null, falls through to the
			// empty string rather than throwing.
			IMatPrestressSteelSIA mat = value as IMatPrestressSteelSIA;

			if (mat != null)
				{
				// The parameter must be set whenever a material is bound, or this call throws a
				// NullReferenceException. Matching uses string equality, so only the exact,
				// case-sensitive names "Type", "SurfaceCharacteristic", "RelaxationClass" and
				// "DiagramType" select a property.
				if ( parameter.Equals ( "Type" ) )
					{
					// An enum value without a case here falls through the later checks and ends as
					// the empty string.
					switch ( mat.Type )
						{
						case PrestressSteelTypeSIA.Wire :
							return Resources.Wire;
						case PrestressSteelTypeSIA.Strand :
							return Resources.Strand;
						case PrestressSteelTypeSIA.Bar :
							return Resources.Bar;
						}
					}
				if ( parameter.Equals ( "SurfaceCharacteristic" ) )
					{
					switch ( mat.SurfaceCharacteristic )
						{
						case SurfaceCharacteristicTypeSIA.Plain :
							return Resources.Plain;
						case SurfaceCharacteristicTypeSIA.Indented :
							return Resources.Indented;
						case SurfaceCharacteristicTypeSIA.Ribbed :
							return Resources.Ribbed;
						}
					}
				if ( parameter.Equals ( "RelaxationClass" ) )
					{
					switch ( mat.RelaxationClass )
						{
						case RelaxationClassTypeSIA.Class3 :
							return Resources.StrandsWires;
						case RelaxationClassTypeSIA.TypeFP :
							return Resources.BarsUp15;
						case RelaxationClassTypeSIA.TypeGP :
							return Resources.BarsUpTo15;
						}
					}
				if ( parameter.Equals ( "DiagramType" ) )
					{
					switch ( mat.DiagramType )
						{
						case ReinfDiagramType.Biliniar :
							return Resources.BilinerWithAnInclinedTopBranch;
						case ReinfDiagramType.BilinerWithoutWithAnInclinedTopBranch :
							return Resources.BilinerWithOutAnInclinedTopBranch;
						}
					}
				}
			// Empty text covers an unknown parameter, an unmapped enum value and a non-material
			// input alike.
			return String.Empty;
		}

		/// <summary>
		/// Converts a value back; not supported.
		/// </summary>
		/// <param name="value"> The value that is produced by the binding target. </param>
		/// <param name="targetType"> The type to convert to. </param>
		/// <param name="parameter"> The converter parameter to use. </param>
		/// <param name="culture"> The culture to use in the converter. </param>
		/// <returns>
		/// Never returns.
		/// </returns>
		public object ConvertBack ( object value , Type targetType , object parameter , System.Globalization.CultureInfo culture )
		{
			// Bindings using this converter must be one-way, because any write back from the
			// target throws here.
			throw new NotSupportedException ();
		}

		#endregion
	}
}
