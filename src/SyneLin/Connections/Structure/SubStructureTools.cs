/*
 * Extension helpers that find a design member in substructure geometry, give a connection point's
 * position in a member, and filter members.
 */
using GALVENO.StructModel.Structure;
using System.Collections.Generic;
using System.Linq;

namespace SyneLin.Connections.Structure
{
	public static class SubStructureTools
	{

		public static IDesignMemberInSubStructure FindBeamInSubstructure(this ISubStructureGeometry substructure, int designMemberId)
		{
			IDesignMemberInSubStructure designMember = null;
			// Beams are searched first; columns are searched only when the beam search fails.
			if (substructure.BeamGeometry.FindStartingWith(designMemberId, out designMember))
				return designMember;
			// The column search's out value is returned whether or not that search succeeds.
			substructure.ColumnGeometry.FindStartingWith(designMemberId, out designMember);
			return designMember;
		}

		public static int GetConnectionPointIndex(this IDesignMemberInSubStructure dm, IConnectionPoint cp)
		{
			// Starts at -1 and is incremented before each Id comparison, so the first point is
			// index 0. For Ids 7, 3, 9 and cp.Id 9 the result is 2, and it is -1 when no Id
			// matches.
			int i = -1;
			foreach (var iConnectionPoint in dm.ConnectionPoints)
			{
				i++;
				if (iConnectionPoint.Id == cp.Id)
				{
					return i;
				}
			}
			return -1;
		}

		/// <summary>
		/// Keeps only members whose IsRelatedToConnection is true.
		/// </summary>
		public static IEnumerable<IDesignMemberInSubStructure> GetOnlyRelatedMembers(IEnumerable<IDesignMemberInSubStructure> designMembers)
		{
			return designMembers.Where(c => c.IsRelatedToConnection == true);
		}

	}
}
