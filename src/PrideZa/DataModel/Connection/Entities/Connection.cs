using PrideZa.DataModel.Collections;
using PrideZa.DataModel.Common.Enums;
using PrideZa.DataModel.Connection.Enums;

namespace PrideZa.DataModel.Connection.Entities
{
	/// <summary>
	/// Represents an PrideZa connection.
	/// </summary>
	public record Connection : Entity
	{
		/// <summary>
		/// IC-856: Name here means description from UI, it is used mainly in member part.
		/// </summary>
		public required string Name { get; init; }

		/// <summary>
		/// Description
		/// </summary>
		public required string Description { get; init; }

		/// <summary>
		/// AnalysisType.
		/// </summary>
		public required AnalysisType AnalysisType { get; init; }

		/// <summary>
		/// DesignCode
		/// </summary>
		public required DesignCode DesignCode { get; init; }

		/// <summary>
		/// Members in the connection
		/// </summary>
		public required EntityList<Member> Members { get => GetRefList<Member>(); init => SetRefList<Member>(value); }

		/// <summary>
		/// Operations in the connection
		/// </summary>
		public required EntityList<Operation> Operations { get => GetRefList<Operation>(); init => SetRefList<Operation>(value); }

	}
}
