using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;

namespace AnalysisModel
{
	/// <summary>A smeared (net) reinforcement of 2D elements.</summary>
	[Serializable]
	public class NetReinforcement : INetReinforcement, ICloneable
	{
		public IDictionary<int, double> AreaParam { get; set; } = new Dictionary<int, double>();

		public double CrossSection { get; set; }

		public Vector Direction { get; set; }

		public IDictionary<int, IFemElement2D> Elements { get; set; } = new Dictionary<int, IFemElement2D>();

		public IDictionary<int, IList<int>> NodeElements { get; set; } = new Dictionary<int, IList<int>>();

		public double Perimeter { get; set; }

		public IList<int> ReinforcementIds { get; set; } = new List<int>();

		public double Thickness { get; set; }

		public IDictionary<int, double> Thicknesses { get; set; } = new Dictionary<int, double>();

		public IDictionary<int, IFemElement2D> Elements2D
		{
			get { return Elements; }
		}

		public object Clone()
		{
			var copy = (NetReinforcement)MemberwiseClone();
			copy.AreaParam = new Dictionary<int, double>(AreaParam);
			copy.Elements = new Dictionary<int, IFemElement2D>(Elements);
			copy.NodeElements = NodeElements.ToDictionary(p => p.Key, p => (IList<int>)new List<int>(p.Value));
			copy.ReinforcementIds = new List<int>(ReinforcementIds);
			copy.Thicknesses = new Dictionary<int, double>(Thicknesses);
			return copy;
		}
	}
}
