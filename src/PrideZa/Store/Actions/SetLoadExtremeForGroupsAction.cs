/*
 * A Redux action pairing each connection design group with its list of LoadAggregation loading
 * entries, kept as the given list.
 */
using Redux;
using System.Collections.Generic;
using GALVENO.StructModel.Structure;
using SyneLin.BimToConnections.Service;
using System;

namespace PrideZa.Store.Actions
{
	/// <summary>
	/// Set LoadExtremes for ConDesignGroups.
	/// </summary>
	public class SetLoadExtremeForGroupsAction : IAction
	{
		public List<Tuple<IConDesignGroup, List<LoadAggregation.LoadingInGroup>>> LoadingInGroups { get; private set; }

		public SetLoadExtremeForGroupsAction(List<Tuple<IConDesignGroup, List<LoadAggregation.LoadingInGroup>>> loadingInGroups)
		{
			LoadingInGroups = loadingInGroups;
		}
	}
}
