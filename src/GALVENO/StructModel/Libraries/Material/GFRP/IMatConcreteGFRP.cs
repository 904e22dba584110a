using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.Material.GFRP
{
	/// <summary>
	/// Concrete of GFRP reinforced members.
	/// </summary>
	public interface IMatConcreteGFRP : IMatConcrete
	{
		ConcAggregateTypeGFRP AggregateType { get; }

		ConcCementClassGFRP CementClass { get; }

		ConcDiagramType DiagramType { get; }
	}
}
