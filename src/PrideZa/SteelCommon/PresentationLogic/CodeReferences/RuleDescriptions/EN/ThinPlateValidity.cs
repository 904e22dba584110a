using System.Collections.Generic;
using System.Linq;

namespace PrideZa.SteelCommon.PresentationLogic.CodeReferences.RuleDescriptions.EN
{
	/// <summary>
	/// The thin plate criteria of one plate a bolt bears on.
	/// </summary>
	public class ThinPlateValidity
	{
		public string RelatedPlateName { get; set; }

		public IList<ThinPlateValidityCriterion> ValidityCriteria { get; set; } = new List<ThinPlateValidityCriterion>();

		public bool AreAllCriteriaValid() => ValidityCriteria.All(c => c.IsValid);
	}
}
