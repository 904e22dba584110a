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

		/// <summary>Issue with no non-conformity behind it; a derived issue sets its own text and severity.</summary>
		protected NonConformityIssue()
		{
		}

		public virtual string Description { get; }

		public string Details { get; set; }

		public NonConformitySeverity Severity { get; set; }

		/// <summary>The severity, as derived issues name it.</summary>
		public NonConformitySeverity NCSeverity
		{
			get => Severity;
			set => Severity = value;
		}

		/// <summary>Adds a line of detail to the issue.</summary>
		protected void AddParam(string param)
		{
			Details = string.IsNullOrEmpty(Details) ? param : Details + System.Environment.NewLine + param;
		}

		/// <summary>Sets the detail text of the issue, in place of any added before.</summary>
		protected void SetMessage(string message)
		{
			Details = message;
		}

		/// <summary>Id of the kind of issue: the id of its non-conformity; derived issues give their type's id.</summary>
		protected virtual System.Guid GetMyGuid()
		{
			return nonConformity?.Purpose ?? System.Guid.Empty;
		}

		public INonConformity GetNonConformity()
		{
			return nonConformity;
		}
	}
}
