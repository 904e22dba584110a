using CI.DataModel;
using CI.CSBL.Range;
using GALVENO.StructModel.Structure;
using Redux;
using PrideZa.SMemberModel;
using PrideZa.SMemberStore.Actions;
using PrideZa.SMemberStore.States;
using PrideZa.SMemberStore.Tools;

namespace MemberStoreReducers
{
	internal sealed class PointSupportReducer : IActionApplier
	{
		private static PointSupportReducer instance;

		private PointSupportReducer()
		{
		}

		internal static PointSupportReducer Instance { get { var current = instance; if (current == null) { instance = current = new PointSupportReducer(); } return current; } }

		public void Apply(IAction action, object context, ChangeLogger changelog)
		{
			IContainer<IStructurePointSupportNode> nodes;
			var storage = context as ContainerStorageImmutable;
			nodes = storage.GetContainer<IStructurePointSupportNode>();
			// Each node's difference is computed against the stored node read before it is
			// overwritten; the log works the difference out later, so reading it there would
			// compare the node with itself.
			foreach (var node in (action as UpdatePointSupportsNodeAction).Targets)
			{
				// The indexer expects the node to already exist in the container, so this is for
				// updates, not inserts.
				var stored = nodes[node.Id];
				changelog.Add(() => ObjectDiffTools.GetDifferences<IStructurePointSupportNode>(stored, node));
				CSBLContainerExtensions.UpdateModelContainerFromCSBL(nodes, node, node.Id);
			}
		}
	}
}
