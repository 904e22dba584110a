namespace SyneLin.Connections.NonConformity
{
	using System;
	using GALVENO.Services.NonConformity;

	/// <summary>
	/// Error found when the connection project is checked before the calculation (load cases, loads, members).
	/// </summary>
	public class GenParamError : INonConformityIssue, INonConformity
	{
		public GenParamError(string description)
		{
			Description = description;
			Severity = NonConformitySeverity.Error;
		}

		/// <inheritdoc/>
		public string Description { get; }

		/// <inheritdoc/>
		public string Details { get; set; }

		/// <inheritdoc/>
		public NonConformitySeverity Severity { get; set; }

		/// <inheritdoc/>
		public Guid Purpose
		{
			get { return typeof(GenParamError).GUID; }
		}

		/// <inheritdoc/>
		public INonConformity GetNonConformity()
		{
			return this;
		}
	}
}
