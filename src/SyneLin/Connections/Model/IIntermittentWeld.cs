namespace SyneLin.Connections.Model
{
	/// <summary>
	/// A weld laid in runs of WeldLength separated by gaps of GapLength, trimmed by the offsets at
	/// both ends.
	/// </summary>
	public interface IIntermittentWeld : IWeld
	{
		double BeginOffset { get; }

		double EndOffset { get; }

		double GapLength { get; }

		double WeldLength { get; }

		IWeldGeometry GetIntermittentSegments();
	}
}
