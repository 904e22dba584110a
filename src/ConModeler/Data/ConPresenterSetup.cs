/*
 * Serializable presenter setup that stores only the current task identifier.
 */
using System.Runtime.Serialization;

namespace ConModeler.Data
{
	[System.Serializable]
	[DataContractAttribute()]
	public class ConPresenterSetup
	{
		[DataMemberAttribute()]
		public TaskID ActualTaskID { get; set; }
	}
}
