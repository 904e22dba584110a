using System;

namespace GALVENO.Prestress.TendonDesignerProject
{
	// Copy of the declaration in src/GALVENO/Prestress/TendonDesignerProject/_cs, a file the build does not compile.
    ///  <summary>
    ///  Rozhraní popisuje definici jednoho zatížení pro 
    ///  </summary>
	[Obsolete]
	[System.Runtime.InteropServices.Guid("c7414f11-441d-3c64-923e-eeab8d55e024")]
	public interface ILoadCaseAge
    {
		/// <summary>
		/// The load case and age below are set as a pair, and SetAgeByType can overwrite the age.
		/// </summary>
		GALVENO.StructModel.Loading.ILoadCase LoadCase { get; set; }

		GALVENO.Services.Prestress.TimeAxisAge Age { get; set; }

		/// <summary>
		/// This method derives Age from the load case type and replaces any age set by hand.
		/// </summary>
		void SetAgeByType();
	}
}
