using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	/// <summary>
	/// Selection property whose selected id means a part of the kind given by <see cref="PartType"/>
	/// (a beam, a plate, ...).
	/// </summary>
	[DataContract]
	public class SelectOpCmdWithFilterSwitchProp : SelectOpCmdProp
	{
		[DataMember]
		public RequiredPartType PartType { get; set; }
	}
}
