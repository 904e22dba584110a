/*
 * Holds one buckling check result on the shared check-result base, and copies properties between
 * instances through the inherited CopyPropertiesFrom helper.
 */
using Newtonsoft.Json;
using System.Runtime.Serialization;
using ConModeler.DataProviderService;

namespace ConModeler.ConnectionPlugIn
{
	[DataContract()]
	public class BucklingCheckData : BaseCheckResData
	{

		[DataMember()]
		public int Shape { get; set; }

		[DataMember()]
		public int ShapeInx { get; set; }

		[DataMember()]
		public double BuckligLoadCoefficient { get; set; }

		public static void Copy(BucklingCheckData from, BucklingCheckData to)
		{
			to.CopyPropertiesFrom(from);
		}
	}

}
