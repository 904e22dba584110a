namespace CI.Geometry2D
{
	/// <summary>A stress-strain diagram of a material at one temperature: its points are the diagram.</summary>
	public interface ITemperatureCurve2D : IPolygon2D
	{
		/// <summary>The temperature the diagram holds for.</summary>
		double Temperature { get; }
	}
}
