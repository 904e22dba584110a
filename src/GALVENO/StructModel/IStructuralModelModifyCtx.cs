using System;
using CI.Common.CheckMember;
using CI.Geometry3D;
using GALVENO.StructModel.Structure;

namespace GALVENO.StructModel
{
	/// <summary>
	/// Creates new items in the containers of a structural model; each item gets the Guid given
	/// (the Guid of the object it is converted from) and the next free id of its container.
	/// </summary>
	public interface IStructuralModelModifyCtx
	{
		ISubStructure SubStructureCreate(Guid guid);

		IConnectionPoint ConnectionPointCreate(Guid guid);

		IPolyLine3D PolyLine3DCreate(Guid guid);

		ILineSegment3D LineSegment3DCreate(Guid guid);

		IArcSegment3D ArcSegment3DCreate(Guid guid);

		/// <summary>Creates the check member of the design member and adds it to the model.</summary>
		ICheckMember CheckMember1DCreate(IDesignMember designMember);
	}
}
