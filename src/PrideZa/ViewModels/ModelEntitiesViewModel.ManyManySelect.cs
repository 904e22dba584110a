using System.Collections.Generic;
using System.ComponentModel;
using System.Linq;
using CI.Common.CheckMember;
using PrideZaStore.Actions;
using PrideZa.Store.Selectors;
using GALVENO.UI.Common.Mvvm;
using CI.LoadService.Utilities;
using CI.DataModel;
using GALVENO.StructModel.Structure;
using GALVENO.StructModel.Structure.SteelStructure;
using PrideZa.Store.States;
using CI.Common.CheckGroup;
using PrideZa.ConnectionChecks.cbsettings;

namespace PrideZa.ViewModels
{
	public partial class ModelEntitiesViewModel : ReduxViewModelBase<State>
	{
		#region private methods

		/// <summary>
		/// Gets the connection points which contain any of the given design members.
		/// </summary>
		/// <param name="desingMembers">The design members.</param>
		/// <param name="connectionPoints">The ConnectionPoints.</param>
		/// <returns>Connection points containing the design members.</returns>
		private IEnumerable<IConnectionPoint> ManyManySelect(IEnumerable<IDesignMember> desingMembers, IEnumerable<IConnectionPoint> connectionPoints)
		{
			// Members are iterated outermost, so a point touching several given members is yielded
			// once for each of them.
			foreach (IDesignMember dm in desingMembers)
			{
				foreach (IConnectionPoint cp in connectionPoints)
				{
					if (cp.GetMemberInCp().Any(cm => cm.DesignMember == dm))
					{
						yield return cp;
					}
				}
			}
		}

		/// <summary>
		/// Gets the connection points of the neighbouring merge items, creating new ones where none exist.
		/// </summary>
		/// <param name="designMembers">Currently selected design members.</param>
		/// <param name="mergeItems">The MergeItems.</param>
		/// <param name="connectionPoints">The ConnectionPoints.</param>
		/// <returns>List of the currently selected connection points.</returns>
		private IEnumerable<IConnectionPoint> QuickManyManySelect(IReadOnlyList<IDesignMember> designMembers, IReadOnlyList<MergeItem> mergeItems, IContainer<IConnectionPoint> connectionPoints)
		{
			// Each merge item is resolved against the selected members up front, so the pairs
			// below are looked up by Id in this list rather than in the merge items.
			List<IDesignMember> list = mergeItems.Select(mergeItem => GetIDesignMemberFromMergeItem(designMembers, mergeItem)).ToList();
			// Only consecutive pairs are checked: with items A, B, C the pairs are (A,B) and
			// (B,C), never (A,C). Fewer than two items yields nothing.
			for (int i = 0; i < mergeItems.Count - 1; i++)
			{
				var firstItemId = mergeItems[i].Id;
				var secondItemId = mergeItems[i + 1].Id;
				IDesignMember firstDmember = list.Find(dm => dm.Id == firstItemId);
				IDesignMember secondDmember = list.Find(dm => dm.Id == secondItemId);
				// A pair with an unresolved member is skipped, producing neither an existing nor a
				// new point.
				if (firstDmember == null || secondDmember == null)
				{
					continue;
				}
				// Despite its name, this flag stays true only while no existing point holds both
				// members; it then means a new point is needed.
				bool areTheyIntersected = true;
				foreach (IConnectionPoint cp in connectionPoints)
				{
					var connectedMembers = cp.GetMemberInCp();
					// Every existing point holding both members is yielded, so a pair sharing
					// several points returns all of them.
					if (connectedMembers.Exists(cm => cm.DesignMember == firstDmember) && connectedMembers.Exists(cm => cm.DesignMember == secondDmember))
					{
						yield return cp;
						areTheyIntersected = false;
					}
				}

				if (!areTheyIntersected)
				{
					continue;
				}

				// The new point is only yielded, not added to the container, so enumerating the
				// result again creates fresh instances.
				ConnectionPoint newConnectionPoint = new ConnectionPoint
				{
					Node = GetIntersectionNode(firstDmember, secondDmember),
					Name = "Connection",
					Structure = firstDmember.Structure,
					IsUserDefined = false
				};
				newConnectionPoint.ConnectedMembers.Add(new ConnectedMember(newConnectionPoint) { DesignMember = firstDmember });
				newConnectionPoint.ConnectedMembers.Add(new ConnectedMember(newConnectionPoint) { DesignMember = secondDmember });
				yield return newConnectionPoint;
			}
		}
		#endregion
	}
}
