using System.Collections.Generic;
using SyneLin.MprlModel.DataContract;

namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>A bolt assembly of the library: bolt, nut and washers of one size and grade.</summary>
	public interface IBoltAssembly
	{
		string Name { get; }

		/// <summary>Grade (material) of the bolt.</summary>
		IMaterial Metric { get; }

		double Diameter { get; }

		double GrossArea { get; }

		double TensileArea { get; }

		/// <summary>Diameter of the contact area under the head.</summary>
		double Contact { get; }

		double HeadDiameter { get; }

		double HeadThickness { get; }

		double BoreHole { get; }

		double WasherThickness { get; }

		bool WasherUnderHeat { get; }

		bool WasherUnderNut { get; }

		double NutThickness { get; }

		bool Preloaded { get; }

		IList<PropertyDescriptor> CustomProperties { get; }
	}
}
