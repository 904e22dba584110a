using SyneLin.OpenModel;
using SyneLin.WsLibCssService;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn.DataContract
{
	/// <summary>
	/// Settings the connection wizards start from, stored per design code.
	/// </summary>
	[DataContract]
	public class WizardSettings
	{
		[DataMember]
		public CodeType DesignCode { get; set; }

		[DataMember]
		public MaterialData DefaultWeldingMaterial { get; set; }

		/// <summary>
		/// Settings for the design code, with the code's default welding material.
		/// </summary>
		public static WizardSettings Default(CodeType designCode)
		{
			return new WizardSettings { DesignCode = designCode }.Validate();
		}
	}
}
