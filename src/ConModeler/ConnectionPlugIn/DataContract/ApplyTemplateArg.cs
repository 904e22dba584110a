/*
 * Serializable argument holding a template file path, its settings, and integer IDs for one main
 * member and its attached members.
 */
using System.Collections.Generic;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn.DataContract
{
	[DataContract]
	public class ApplyTemplateArg
	{
		[DataMember]
		public string TemplateFilePath { get; set; }

		[DataMember]
		public TemplateSetting Setting { get; set; }

		[DataMember]
		public int MainMember { get; set; }

		/// <summary>
		/// Without an initializer this list stays null unless a caller or the serializer sets it.
		/// </summary>
		[DataMember]
		public List<int> AttachedMembers { get; set; }
	}
}
