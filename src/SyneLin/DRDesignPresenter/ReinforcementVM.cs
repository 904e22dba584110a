using System.Collections.Generic;
using CI.DataModel;
using CI.Geometry3D;
using SyneLin.DRDesign;

namespace SyneLin.DRDesignPresenter
{
	/// <summary>A reinforcement item of a 3D scene: its bars with their polylines and diameters, and what its label shows.</summary>
	public class ReinforcementVM : ElementBase
	{
		public ReinforcementVM(IEnumerable<IReinforcement> barList, IList<IPolyLine3D> polylineList, IList<double> diameterList, int id, string itemName, string typeName, string materialName, double diameterFirst, double diameterSecond, double length, int noOfBars)
		{
			this.Bars = barList;
			this.Polylines = polylineList;
			this.Diameters = diameterList;
			this.Id = id;
			this.Name = itemName;
			this.TypeName = typeName;
			this.MaterialName = materialName;
			this.DiameterFirst = diameterFirst;
			this.DiameterSecond = diameterSecond;
			this.Length = length;
			this.NoOfBars = noOfBars;
		}

		public IEnumerable<IReinforcement> Bars { get; }

		public IList<IPolyLine3D> Polylines { get; }

		public IList<double> Diameters { get; }

		public string TypeName { get; }

		public string MaterialName { get; }

		public double DiameterFirst { get; }

		public double DiameterSecond { get; }

		public double Length { get; }

		public int NoOfBars { get; }
	}
}
