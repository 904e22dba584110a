/*
 * Serializable section presenter options: the DrawCssDimLines flag and a result type held as free
 * text.
 */
using System.Runtime.Serialization;

namespace ConModeler.Data
{
	[System.Serializable]
	[DataContractAttribute()]
	public class SectionPresenterSetup
	{
		[DataMemberAttribute()]
		public bool DrawCssDimLines { get; set; }
		[DataMemberAttribute()]
		public string ResultType { get; set; }
	}
}
