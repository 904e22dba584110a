using GALVENO.StructModel.Libraries.Material;

namespace GALVENO.StructModel.Libraries.Material.ECEN
{
	/// <summary>
	/// Concrete to EN.
	/// </summary>
	public interface IMatConcreteECEN : IMatConcrete
	{
		ConcAggregateType AggregateType { get; }

		ConcCementClass CementClass { get; }

		ConcDiagramType DiagramType { get; }

		ConcFireDiagramType FireDiagramType { get; }

		bool SilicaFume { get; }
	}
}
