using System;
using CI.DataModel;

namespace GALVENO.Prestress.TendonDesignerProject
{
	// Copy of the declaration in src/GALVENO/Prestress/TendonDesignerProject/_cs, a file the build does not compile.
	/// <summary>
	/// The GUID fixes the COM identity of this interface. Keep it if existing clients must still
	/// bind.
	/// </summary>
	[System.Runtime.InteropServices.Guid("1a43bded-861a-3cd6-ac4f-aa2aec55248c")]
	[Obsolete]
    public interface IAgeOfConcrete
	{
		/// <summary>
		///  Vraci sadu zatížení pro vstupní parametr stáří betonu
		///  </summary>
		System.Collections.Generic.IEnumerable<ILoadCaseAge> GetLoadCases(GALVENO.Services.Prestress.TimeAxisAge concreteAge);

		/// <summary>
		///  Getruje seznam  
		///  </summary>
		System.Collections.Generic.IList<ILoadCaseAge> LoadCases { get; }

		/// <summary>
		/// This indexer is keyed by concrete age and returns a double for each age.
		/// </summary>
		double this[GALVENO.Services.Prestress.TimeAxisAge concreteAge] { get; set; }

        /// <summary>
        ///  Provede odbrání starých a vložení nových prvků podobně k tomu jak se update provádí v actionech, jen není vytvářen iterátor atd.
        /// </summary>
	    void ResetLoadCases(IContainer<GALVENO.StructModel.Loading.ILoadCase> contLoadCases);

        /// <summary>
        /// Unlike ResetLoadCases, this method merges the given load cases into the current set
        /// instead of replacing them.
        /// </summary>
        void UnionLoadCases(IContainer<GALVENO.StructModel.Loading.ILoadCase> contLoadCases);
	}
}
