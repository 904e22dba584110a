/*
 * Carries one weld-to-bent-plate relation: plate thickness, operation id, edge index and a
 * double-typed plate id.
 */
using SyneLin.OpenModel.Geometry3D;
using Tekla.Structures.Geometry3d;

namespace PrideZa.TeklaShared.Descriptors
{
    public class RelationWeldBentPlate
    {
        public double Thickness { get; set; }
        public int OperationId { get; set; }

        public int EdgeInx { get; set; }
        public double plateID { get; set; }
    }
}
