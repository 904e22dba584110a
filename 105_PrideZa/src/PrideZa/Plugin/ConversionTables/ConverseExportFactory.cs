namespace PrideZa.Plugin.ConversionTables
{
	using App.Singletons;
	using SyneLin.OpenModel;
	using System;
	using System.Collections.Generic;

	/// <summary>
	/// A conversion factory used for export operations.
	/// Extends the base <see cref="ConverseFactory"/> with the export conversion tables.
	/// </summary>
	public class ConverseExportFactory : ConverseFactory
	{
		/// <summary>
		/// Initializes a new instance of the <see cref="ConverseExportFactory"/> class.
		/// </summary>
		/// <param name="openModel">The <see cref="OpenModel"/> instance containing the source model data.</param>
		/// <param name="crossectionList">A list of tuples describing cross-section mappings used during conversion.</param>
		/// <param name="materialList">A list of tuples describing material mappings used during conversion.</param>
		public ConverseExportFactory(OpenModel openModel,
			IList<Tuple<string, string, string, string>> crossectionList,
			IList<Tuple<string, string, string>> materialList)
			:base(openModel, crossectionList, materialList, "EFemEmExport")
		{	
		}

		/// <summary>
		/// Initializes the converter mappings required for export.
		/// </summary>
		protected override void Init()
		{
			// All three holders are given this same factory instance, so any table they set up
			// comes from one object built with the "EFemEmExport" key and the lists passed to the
			// constructor.
			SingletonHolder020.Init(this);
			SingletonHolder0462.Init(this);
			InstanceHolder53.Init(this);
		}
	}
}
