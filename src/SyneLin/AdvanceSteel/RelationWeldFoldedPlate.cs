/*
 * Holds plain settable properties with no logic, pairing a double plate identifier and an edge
 * index with a thickness and an integer operation id.
 */
namespace SyneLin.AdvanceSteel
{
    using System.Windows;
    using Autodesk.AdvanceSteel.Geometry;
    using Autodesk.AdvanceSteel.Connection;
	using System.Windows.Media.Media3D;

    public class RelationWeldFoldedPlate
    {
        public RelationWeldFoldedPlate()
        {
        }
        public double Thickness { get; set; }
        public int OperationId { get; set; }
        public int EdgeInx { get; set; }
		public double PlateID { get; set; }



	}
}
