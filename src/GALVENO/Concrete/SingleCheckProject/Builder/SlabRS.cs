/*
 * Holds a material, a thickness, a reinforced section and an integer Typ, all set together through
 * the constructor.
 */
using CI.Analysis;
using CI.Common;
using CI.DataModel;
using CI.Geometry;
using GALVENO.Services.Concrete.ReinforcedSection;
using GALVENO.Services.Concrete.ServicePoint;
using GALVENO.Services.Geometry.ServicePoint;
using GALVENO.Services.Loading;
using GALVENO.StructModel.Libraries.Material;
using GALVENO.StructModel.Sections.BaseGeometry;
using CI.StructModelTools;
using CI.StructuralElements;
using CI.SingleCheckProject;

namespace GALVENO.Concrete.SingleCheckProject.Builder
{
	class SlabRS
	{
		public SlabRS(IMaterial material, double thickness, IReinforcedSection rs, int typ)
		{
			Material = material;
			Thickness = thickness;
			RS = rs;
			Typ = typ;
		}
		/// <summary>
		/// Setters are private, so the values cannot be changed from outside after construction.
		/// </summary>
		public IMaterial Material { get; private set; }
		public double Thickness { get; private set; }
		public IReinforcedSection RS { get; private set; }
		public int Typ { get; private set; }
	}
}
