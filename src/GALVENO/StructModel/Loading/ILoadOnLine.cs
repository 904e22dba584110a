namespace GALVENO.StructModel.Loading
{
	/// <summary>
	/// A load along a line: its values and eccentricities at the start and at the end of the loaded
	/// part, which runs from <see cref="StartPosition"/> to <see cref="EndPosition"/>.
	/// </summary>
	public interface ILoadOnLine
	{
		int Id { get; set; }

		string Name { get; set; }

		LoadType LoadType { get; set; }

		/// <summary>
		/// True when the positions are fractions of the line length, false when they are lengths.
		/// </summary>
		bool IsRelative { get; set; }

		/// <summary>
		/// True when the value acts on the projection of the line.
		/// </summary>
		bool IsProjected { get; set; }

		double StartPosition { get; set; }

		double EndPosition { get; set; }

		double StartValue { get; set; }

		double EndValue { get; set; }

		double StartEccentricityY { get; set; }

		double StartEccentricityZ { get; set; }

		double EndEccentricityY { get; set; }

		double EndEccentricityZ { get; set; }
	}
}
