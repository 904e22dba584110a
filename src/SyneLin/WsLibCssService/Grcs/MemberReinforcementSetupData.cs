/*
 * Data-contract setup data that inherits all base members and base-constructor defaults, adding
 * nothing.
 */
using System.Runtime.Serialization;

namespace SyneLin.WsLibCssService.Grcs
{
	[DataContract]
	public class MemberReinforcementSetupData : ReinforcementSetupData
	{
		public MemberReinforcementSetupData()
			: base()
		{

		}
	}
}
