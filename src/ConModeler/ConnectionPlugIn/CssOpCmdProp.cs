using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Cross-section of an operation command, by its id in the project.
	/// </summary>
	[DataContract]
	public class CssOpCmdProp
	{
		[DataMember]
		public int CssId { get; set; }

		public override string ToString()
		{
			return CssId.ToString();
		}
	}
}
