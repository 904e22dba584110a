using Newtonsoft.Json;
using System.Collections.Generic;
using System.Runtime.Serialization;
using System.Xml.Serialization;
using ConModeler.DataProviderService;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Storage object for the action of the connection inspection plug-in - Modeling of local deformations
	/// </summary>
	[DataContract()]
	public class PlateCheckLocalDeformation : BaseCheckResData
	{

		/// <summary>
		/// Items starts empty so templates can be added without a null check.
		/// DataContractSerializer does not run constructors when reading, so after deserialization
		/// Items is null if the stream lacks it.
		/// </summary>
		public PlateCheckLocalDeformation() {
            Items = new List<int>();
        }

		/// <summary>
		/// Get or set Maximum local deformation
		/// </summary>
		[DataMember()]
		public double MaxDeformation { get; set; }

		/// <summary>
		/// Get or set Maximum local deformation / Plate thickness
		/// </summary>
		[DataMember()]
		public double MaxDeformationRatio { get; set; }

		/// <summary>
		/// Get or set Limit Maximum deformation
		/// </summary>
		[DataMember()]
		public double LimitDeformation { get; set; }

		/// <summary>
		/// Get or set Thickness
		/// </summary>
		[DataMember()]
		public double Thickness { get; set; }

		/// <summary>
		/// Get or set Connect angle
		/// </summary>
		[DataMember()]
		public double Csize { get; set; }

		/// <summary>
		/// Get or set Material name
		/// </summary>
		[DataMember()]
		public string MaterialName { get; set; }

		/// <summary>
		/// Items for which we store deformation template
		/// </summary>
		[DataMember()]
		public IList<int> Items { get; set; }

		/// <summary>
		/// Fills to in place rather than creating a new instance.
		/// </summary>
		public static void Copy(PlateCheckLocalDeformation from, PlateCheckLocalDeformation to)
		{
			to.CopyPropertiesFrom(from);
		}
	}
}
