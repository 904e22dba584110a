/*
 * Serializable argument pairing a project data contract with an item ID and wizard settings.
 */
namespace ConModeler.ConnectionPlugIn.DataContract
{
	using System;
	using System.Runtime.Serialization;


	[DataContract]
	public class AddConnectionArg
	{
		[DataMember]
		public ConModeler.Data.ConDataContract Project { get; set; }

		[DataMember]
		public Int32 ProjectItemID { get; set; }

		[DataMember]
		public WizardSettings Setting { get; set; }
	}
}
