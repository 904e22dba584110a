using System.Runtime.Serialization;

namespace GALVENO.StructModel.CodeEditions
{
	/// <summary>
	/// The editions of the steel and concrete codes a connection is checked by.
	/// </summary>
	[DataContract]
	public class CodeEditionData : ICodeEditionData
	{
		[DataMember]
		public SteelCodeEdition SteelEdition { get; set; }

		[DataMember]
		public ConcreteCodeEdition ConcreteEdition { get; set; }
	}
}
