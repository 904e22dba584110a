namespace SyneLin.DRDesign
{
	/// <summary>A concrete stress-strain diagram of a design calculation case, linked to the model's concrete material.</summary>
	public interface IMaterialDiagramConcrete
	{
		/// <summary>The model material the diagram is for.</summary>
		DRMaterial Material { get; }

		DRMaterial LinkedMaterial { get; }
	}
}
