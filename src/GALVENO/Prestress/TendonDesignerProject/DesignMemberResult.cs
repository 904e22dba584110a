using System.Collections.Generic;

namespace GALVENO.Prestress.TendonDesignerProject
{
	/// <summary>
	/// The results of one design member, one per check position (keyed by the position's id),
	/// creating an entry on first access like DesignMembersResult does for members.
	/// </summary>
	public class DesignMemberResult
	{
		private readonly IDictionary<int, DesignMemberCheckPositionResult> positions = new Dictionary<int, DesignMemberCheckPositionResult>();

		public DesignMemberCheckPositionResult this[int checkPositionId]
		{
			get
			{
				if (!positions.TryGetValue(checkPositionId, out DesignMemberCheckPositionResult result))
				{
					result = new DesignMemberCheckPositionResult();
					positions.Add(checkPositionId, result);
				}
				return result;
			}
		}

		/// <summary>Clears each position result, then empties the map.</summary>
		public void Clear()
		{
			foreach (DesignMemberCheckPositionResult result in positions.Values)
			{
				result.Clear();
			}
			positions.Clear();
		}
	}
}
