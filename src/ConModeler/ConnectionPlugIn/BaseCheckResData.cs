/*
 * Holds the members shared by the check result classes derived from it: id, name, the two status
 * flags, the load case id and name, the maximum unity check and the form, all serialized as data
 * members.
 */
using ConModeler.DataProviderService;
using PrideZa.ConnectionBasicTypes;
using System.Runtime.Serialization;

namespace ConModeler.ConnectionPlugIn
{
	[DataContractAttribute()]
	public class BaseCheckResData : IBaseCheckResData
	{
		[DataMemberAttribute()]
		public int Id { get; set; }
		[DataMemberAttribute()]
		public string Name { get; set; }
		[DataMemberAttribute()]
		public bool CheckStatus { get; set; }
		[DataMemberAttribute()]
		public bool LimitCheckStatus { get; set; }
		[DataMemberAttribute()]
		public int LoadCaseId { get; set; }
		[DataMemberAttribute()]
		public string LoadCase { get; set; }
		[DataMemberAttribute()]
		public double MaxUnityCheck { get; set; }
		[DataMemberAttribute()]
		public string Form { get; set; }
		#region Copy
		/// <summary>
		/// Delegates to the CopyPropertiesFrom extension. Derived classes declare their own static
		/// Copy for their type, and those call the same helper.
		/// </summary>
		public static void Copy(BaseCheckResData from, BaseCheckResData to)
		{
			to.CopyPropertiesFrom(from);
		}
		#endregion Copy
	}
}
