using System.Linq;

namespace SyneLin.Connections.Model
{
	/// <summary>
	/// Look-ups over the beams of a connection model, computed from the model's own dictionaries.
	/// </summary>
	public static class IConnectionModelExtensions
	{
		/// <summary>
		/// The beam created by the operation just before the given one (the beam with the highest
		/// operation id below it), or null when there is none.
		/// </summary>
		public static IConnectedBeam GetPrevBeam(this IConnectionModel model, int operationId)
		{
			return model.Beams.Values.Where(b => b.OperationId < operationId).OrderBy(b => b.OperationId).LastOrDefault();
		}

		/// <summary>
		/// The first part of the model with the given name, whatever its part code; null when none
		/// has it.
		/// </summary>
		public static IConnectionPart GetPartByName(this IConnectionModel model, string name)
		{
			return model.Parts.Values.FirstOrDefault(p => p.Name == name);
		}

		/// <summary>
		/// An id for a new beam: one above the highest key of the model's beams (1 for an empty model).
		/// </summary>
		public static int GetNextBeamId(this IConnectionModel model)
		{
			return model.Beams.Count == 0 ? 1 : model.Beams.Keys.Max() + 1;
		}
	}
}
