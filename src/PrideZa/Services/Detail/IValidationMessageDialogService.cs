using System.Collections.Generic;

namespace PrideZa.Services.Detail
{
	/// <summary>
	/// Shows detail validation messages for one operation; each method tells the caller how to go on.
	/// </summary>
	public interface IValidationMessageDialogService
	{
		bool ShowMessagesForCreateMember(IEnumerable<DetailValidationMessage> messages);

		bool ShowMessagesForExportDetail(IEnumerable<DetailValidationMessage> messages);

		bool ShowMessagesForMergeMembers(IEnumerable<DetailValidationMessage> messages);
	}
}
