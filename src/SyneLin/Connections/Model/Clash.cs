/*
 * Holds one clash as a 3D region, an LCS matrix and a thickness, each stored as a plain read-write
 * property.
 */
using CI.Geometry3D;
using PrideZa.BimApi;
using PrideZa.Plugin;


namespace SyneLin.Connections.Model
{
	public class Clash : IClash
	{
		#region Fields
		#endregion Fields

		#region Properties

		/// <summary>
		/// Starts with a new Region3D, a new Matrix44 and zero thickness, so Geometry and LCS are
		/// never null unless a caller sets them so.
		/// </summary>
		public Clash()
		{
			Geometry = new Region3D();
			LCS = new Matrix44();
			Thickness = 0;
		}

		private IRegion3D geometry;
		public IRegion3D Geometry { get => geometry; set => geometry = value; }
		private IMatrix44 lCS;
		public IMatrix44 LCS { get => lCS; set => lCS = value; }
		private double thickness;
		public double Thickness { get => thickness; set => thickness = value; }
		#endregion Properties
	}
}
