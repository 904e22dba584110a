using System.Collections.Generic;
using ConModeler.ConnectionPlugIn;
using GALVENO.StructModel.CodeEditions;
using SyneLin.WsLibCssService;

namespace PrideZa.ConnectionBasicTypes.Check.Anchors.AnchorsCalculationTypes
{
	/// <summary>
	/// The anchor result properties shown for a set of anchors: the union of the view properties of
	/// the anchorage calculation each anchor gets from the design code, each name once, in the order
	/// first seen (as the check views of the anchors gather them).
	/// </summary>
	public class AnchorageViewFactory : IAnchorageViewFactory
	{
		private readonly AnchorageTypeFactory anchorageTypeFactory;

		public AnchorageViewFactory(CodeType codeType, ICodeEditionData codeEditionData)
		{
			anchorageTypeFactory = new AnchorageTypeFactory(codeType, codeEditionData);
		}

		public IList<string> GetViewProperties(IList<BoltCheckResData> anchorResults)
		{
			var viewProperties = new List<string>();
			foreach (BoltCheckResData anchorResult in anchorResults)
			{
				foreach (string property in anchorageTypeFactory.GetAnchorageCalculation(anchorResult).GetViewProperties())
				{
					if (!viewProperties.Contains(property))
					{
						viewProperties.Add(property);
					}
				}
			}

			return viewProperties;
		}
	}
}
