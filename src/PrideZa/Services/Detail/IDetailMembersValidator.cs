using System.Collections.Generic;

namespace PrideZa.Services.Detail
{
	/// <summary>
	/// Validates members that should form a single detail and collects the messages.
	/// </summary>
	public interface IDetailMembersValidator
	{
		List<DetailValidationMessage> ValidationMessages { get; set; }

		List<DetailValidationMessage> ValidateMembers(IEnumerable<GALVENO.StructModel.Structure.IMember2D> members);

		void ValidateSumForces(double limit);

		void AddForceForSumValidation(int wallId, string loadCaseName, double valueToSum);

		bool IsThereAnyError();

		bool IsThereAnyErrorOrWarning();

		void ClearValidationMessages();
	}
}
