namespace GALVENO.Geometry3D
{
	/// <summary>Kind of the geometry segment drawn next (line, arc or parabola); no value is read yet.</summary>
	public enum SegmentType
	{
	}
}
