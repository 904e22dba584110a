namespace GALVENO.Services.Setup.Steel
{
	/// <summary>A steel design setup as the mesh and system-length providers read it.</summary>
	public interface ISteelSetup
	{
		int Id { get; set; }

		/// <summary>True while the setup is being edited.</summary>
		bool EditMode { get; set; }

		/// <summary>Loads the properties that are read lazily from storage.</summary>
		void UpdateLazyLoadProperty();

		double BeamMeshSize { get; }

		bool StructuresSetup { get; }

		double ConnectionDetailedMeshSize { get; }

		double ConnectionRawMeshSize { get; }

		double FixedCcessBoltMeshElementsPerLength { get; }
	}
}
