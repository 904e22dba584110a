/*
 * Lists the result components that a presenter can pick by name.
 */
using CI.DataModel;
using CI.Geometry;
using GALVENO.Results;
using GALVENO.Results.Presenter;
using PrideZa.Diagnostics;

namespace GALVENO.Results.Presenter
{
	public enum ResultType
	{
		Nx,
		Ny,
		Nxy,
		Mx,
		My,
		Mxy,
		Vxz,
		Vyz,
	};
}
