/*
 * A Redux action that only carries the connection design groups, as given, whose load extremes
 * data is to be deleted.
 */
using Redux;
using System.Collections.Generic;
using GALVENO.StructModel.Structure;

namespace PrideZa.Store.Actions
{
	public class DeleteLoadExtremesDataForGroupsAction : IAction
	{
		public IEnumerable<IConDesignGroup> ConDesignGroups { get; private set; }

		public DeleteLoadExtremesDataForGroupsAction(IEnumerable<IConDesignGroup> conDesignGroups)
		{
			ConDesignGroups = conDesignGroups;
		}
	}
}
