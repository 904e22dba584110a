using System.Runtime.Serialization;

namespace SyneLin.DRDesign.Data
{
	/// <summary>Rule of a load combination, carried by a combination command.</summary>
	[DataContract]
	public class CombinationRule
	{
	}
}
