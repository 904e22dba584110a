/*
 * Finds a bolt's global position by lifting its in-grid position into a local 3D point and
 * transforming that point through the grid's LCS.
 */
using CI.Geometry3D;
using SyneLin.Connections.Model;

namespace PrideZa.ConnectionChecks.Service.ConnectionToIFC.IFCExporters
{
	public class FastenerUtils
	{
		public static IPoint3D GetBoltPosition(IFastenerGrid boltGrid, IConnector connector)
		{
			IPoint3D lcs_point = GeomOperation.ToIndoPoint3D(GeomOperation.To3D_XY(connector.PositionInGrid));
			return boltGrid.LCS.TransformToGCS(lcs_point);
		}
	}
}
