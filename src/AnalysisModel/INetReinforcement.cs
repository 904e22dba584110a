using System.Collections.Generic;
using System.Windows;

namespace AnalysisModel
{
	/// <summary>
	/// A smeared (net) reinforcement of 2D elements: the elements it lies in, per element its area
	/// share and thickness, the elements at each node, its direction and bar cross-section.
	/// </summary>
	public interface INetReinforcement
	{
		IDictionary<int, double> AreaParam { get; set; }

		double CrossSection { get; set; }

		Vector Direction { get; set; }

		IDictionary<int, IFemElement2D> Elements { get; set; }

		IDictionary<int, IList<int>> NodeElements { get; set; }

		double Perimeter { get; set; }

		IList<int> ReinforcementIds { get; set; }

		double Thickness { get; set; }

		IDictionary<int, double> Thicknesses { get; set; }

		IDictionary<int, IFemElement2D> Elements2D { get; }
	}
}
