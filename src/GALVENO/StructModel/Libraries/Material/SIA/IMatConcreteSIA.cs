using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.Material.SIA
{
	/// <summary>
	/// Concrete to SIA.
	/// </summary>
	public interface IMatConcreteSIA : IMatConcrete
	{
		ConcAggregateTypeSIA AggregateType { get; }

		ConcCementClassSIA CementClass { get; }

		ConcDiagramType DiagramType { get; }
	}
}
