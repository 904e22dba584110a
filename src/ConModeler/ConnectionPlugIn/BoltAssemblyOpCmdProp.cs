/*
 * A serializable holder for one integer Id whose ToString prints that Id, so Id 7 gives "7".
 */
using CI.GiCL2D;
using ConModeler.ConnectionPlugIn.DataContract.CostEstimationData;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	[DataContractAttribute()]
	public class BoltAssemblyOpCmdProp
	{
		[DataMemberAttribute()]
		public int Id { get; set; }
		public override string ToString()
		{
			return Id.ToString();
		}
	}
}
