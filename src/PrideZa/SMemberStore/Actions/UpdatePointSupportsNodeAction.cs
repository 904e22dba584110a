using System.Collections.Generic;
using GALVENO.StructModel.Structure;
using Redux;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>Puts the changed point supports in place of the supports of the same id in the model.</summary>
	public class UpdatePointSupportsNodeAction : IAction
	{
		public UpdatePointSupportsNodeAction(IEnumerable<IStructurePointSupportNode> targets)
		{
			Targets = targets;
		}

		public IEnumerable<IStructurePointSupportNode> Targets { get; }
	}
}
