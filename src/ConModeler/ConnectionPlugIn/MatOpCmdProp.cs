using System.Runtime.Serialization;
using SyneLin.WsLibCssService;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Material of an operation command, by its id in the project; <see cref="Filter"/> is the kind
	/// of material offered, <see cref="DefaultValue"/> marks the default material of that kind.
	/// </summary>
	[DataContract]
	public class MatOpCmdProp
	{
		[DataMember]
		public int MatId { get; set; }

		[DataMember]
		public MaterialType Filter { get; set; }

		[DataMember]
		public bool DefaultValue { get; set; }

		public override string ToString()
		{
			return MatId.ToString();
		}
	}
}
