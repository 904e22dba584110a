using CI.Geometry3D;

namespace GALVENO.StructModel.Loading
{
	public static class IPointLoadOnLineExtensions
	{
		/// <summary>
		/// Where the load acts along its line as a fraction of the line length (0 at the start, 1
		/// at the end): <see cref="IPointLoadOnLine.Position"/> itself when it is relative, else
		/// that length divided by the length of <see cref="IPointLoadOnLine.Axis"/>.
		/// </summary>
		public static double GetRelativePosition(this IPointLoadOnLine pointLoad)
		{
			if (pointLoad.IsRelative)
			{
				return pointLoad.Position;
			}

			return pointLoad.Position / pointLoad.Axis.GetLength();
		}
	}
}
