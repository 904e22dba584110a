namespace GALVENO.StructModel.Libraries.Material
{
	/// <summary>
	/// Stress-strain diagram of concrete.
	/// </summary>
	public enum ConcDiagramType
	{
		Bilinear,
		Parabolic,
		Polygon,
	}
}
