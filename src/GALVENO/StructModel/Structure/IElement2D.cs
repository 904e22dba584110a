using System;
using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Structure
{
	/// <summary>A 2D element (plate, wall, membrane) of the structure.</summary>
	public interface IElement2D : IModelItem, IComparable
	{
		IMaterial Material { get; set; }

		/// <summary>Region the element covers.</summary>
		IRegion3D GeometricRegion { get; set; }

		IList<IPolyLine3D> InnerLines { get; set; }

		IList<IPoint3D> InnerPoints { get; set; }

		/// <summary>Eccentricity of the element plane along its normal.</summary>
		double EccentricityZ { get; set; }

		double Thickness { get; set; }

		Element2DType ElementType { get; set; }
	}
}
