using PrideZa.ConDesignProposer.Common;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn.DataContract
{
	/// <summary>
	/// Request contract for applying a design template to a connection whose typology may differ
	/// from the template's.
	/// </summary>
	[DataContract]
	public class ApplyConDesignItemArg
	{
		/// <summary>
		/// Template name
		/// </summary>
		[DataMember]
		public string Template { get; set; }

		/// <summary>
		/// Compared with ConnectionTypology; when they differ, beams or a portal frame are created,
		/// provided Setting is set.
		/// </summary>
		[DataMember]
		public ConTypology TemplateTypology { get; set; }


		/// <summary>
		/// If null no beams and portal frame creation is performed.
		/// </summary>
		[DataMember]
		public TemplateSetting Setting { get; set; }

		/// <summary>
		/// Typology of connection can be different from template, in this case create beam, or portal frame will be performed
		/// </summary>
		[DataMember]
		public ConTypology ConnectionTypology { get; set; }
	}
}
