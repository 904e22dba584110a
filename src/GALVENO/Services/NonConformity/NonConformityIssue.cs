namespace GALVENO.Services.NonConformity
{
	/// <summary>An issue found when checking: its text, how serious it is and the non-conformity behind it.</summary>
	public class NonConformityIssue : INonConformityIssue
	{
		private readonly INonConformity nonConformity;

		public NonConformityIssue(INonConformity nonConformity, string description, NonConformitySeverity severity)
		{
			this.nonConformity = nonConformity;
			Description = description;
			Severity = severity;
		}

		public string Description { get; }

		public string Details { get; set; }

		public NonConformitySeverity Severity { get; set; }

		public INonConformity GetNonConformity()
		{
			return nonConformity;
		}
	}
}
