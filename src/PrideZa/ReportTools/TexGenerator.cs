using System.Collections.Generic;

namespace PrideZa.ReportTools
{
	/// <summary>Collects the HTML descriptions of a calculation (formula blocks with their KaTeX) in order and gives them as one HTML content.</summary>
	public class TexGenerator
	{
		/// <summary>The descriptions in the order they are written.</summary>
		public List<string> CalcDescription { get; } = new List<string>();

		public void AddCalculationDescription(string description)
		{
			CalcDescription.Add(description);
		}

		public string GetHtmlContent()
		{
			return string.Concat(CalcDescription);
		}
	}
}
