/*
 * Serializable pairs of a RequiredPartType value with display text, plus a wrapper that holds an
 * array of them for data contract serialization.
 */
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	[DataContract]
	[KnownType(typeof(RequiredPartTypeDescrition[]))]
	public class RequiredPartTypeDescritionArray
	{
		[DataMember]
		public RequiredPartTypeDescrition[] Items { get; set; }
	}

	[DataContract]
	[KnownType(typeof(RequiredPartType))]
	public class RequiredPartTypeDescrition
	{
		public RequiredPartTypeDescrition(RequiredPartType value, string description)
		{
			Value = value;
			Description = description;
		}

		[DataMember]
		public RequiredPartType Value { get; set; }

		[DataMember]
		public string Description { get; set; }

		/// <summary>
		/// Has no DataMember attribute, so the data contract serializer leaves it out.
		/// </summary>
		public string AutomationId { get; set; }
	}
}
