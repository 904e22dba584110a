using SyneLin.OpenModel.Connection;
using SyneLin.OpenModel.Material;

namespace PrideZa.OpenModelLink
{
	/// <summary>A plate of the connection with its steel.</summary>
	internal class PlateDescriptor
	{
		public PlateData Plate { get; set; }

		public MatSteel Material { get; set; }
	}
}
