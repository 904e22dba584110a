/*
 * Holds plain settable properties with no logic: a double identifier, a 2D segment as
 * System.Windows points, a WPF Z vector, a CI.Geometry3D matrix and points, an edge index and a
 * Processed flag, all left at their defaults until assigned.
 */
namespace SyneLin.AdvanceSteel
{
    using System.Windows;
    using Autodesk.AdvanceSteel.Geometry;
    using Autodesk.AdvanceSteel.Connection;
	using System.Windows.Media.Media3D;
    using CI.Geometry3D;

    public class RelationFoldedPlate
    {
        public RelationFoldedPlate()
        {
		}
        public double PlateID { get; set; }
        public System.Windows.Point StartPoint { get; set; }
        public System.Windows.Point EndPoint { get; set; }
		public System.Windows.Media.Media3D.Vector3D AxisZ { get; set; }
		public CI.Geometry3D.Matrix44 PltMatrix{ get; set; }
		public bool Processed { get; set; }
        public int EdgeInx { get; set; }
        public CI.Geometry3D.Point3D ArcMax { get; set; }
        public CI.Geometry3D.Point3D ArcMin { get; set; }


    }
}
