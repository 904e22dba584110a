using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Property of an operation command that selects one part of the connection by its id.
	/// </summary>
	[DataContract]
	public class SelectOpCmdProp : ISelectOpCmdProp
	{
		[DataMember]
		public int ActualId { get; set; }

		public override string ToString()
		{
			return ActualId.ToString();
		}
	}
}
