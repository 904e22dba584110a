/*
 * Turns a StiffeningModel value into a short text label for the output.
 */
using CI.ServiceTypes.Concrete;
using System;
using Math = System.Math;

namespace SyneLin.DRDesignCalculator.Result
{
	public partial class ResultOutputMakerXls
	{
		private string StiffeningModelLabel(StiffeningModel stiffeningModel)
		{
			// Any value without a case keeps this empty string, so it returns no label instead of
			// throwing.
			string text = "";
			switch (stiffeningModel)
			{
			// Matching the base material gets an empty label on purpose.
			case StiffeningModel.LIKE_BASE_MATERIAL:
				text = "";
				break;
			case StiffeningModel.RECTANGLE:
				text = "Rectangle";
				break;
			case StiffeningModel.TRIANGLE:
				text = "Triangle";
				break;
			case StiffeningModel.DIAMOND:
				text = "Diamond";
				break;
			}
			return text;
		}
	}
}
