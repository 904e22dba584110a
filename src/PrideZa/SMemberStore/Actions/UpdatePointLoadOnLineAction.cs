using System.Collections.Generic;
using GALVENO.StructModel.Loading;

namespace PrideZa.SMemberStore.Actions
{
	/// <summary>Puts each changed point load on line in place of the point load on line of the same id in the load case.</summary>
	public class UpdatePointLoadOnLineAction : PointLoadOnLineAction
	{
		public UpdatePointLoadOnLineAction(int loadCaseId, IEnumerable<IPointLoadOnLine> pointLoadsOnLines)
			: base(loadCaseId)
		{
			PointLoadsOnLines = pointLoadsOnLines;
		}

		public IEnumerable<IPointLoadOnLine> PointLoadsOnLines { get; }
	}
}
