using System.Collections.Generic;
using SyneLin.OpenModel.Connection;

namespace PrideZa.OpenModelLink
{
	/// <summary>A folded plate of the connection and its plates.</summary>
	internal class FoldedPlateDescriptor
	{
		public FoldedPlateData FoldedPlate { get; set; }

		public List<PlateDescriptor> Plates { get; set; }
	}
}
