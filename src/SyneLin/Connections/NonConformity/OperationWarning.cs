namespace SyneLin.Connections.NonConformity
{
	using System;
	using GALVENO.Services.NonConformity;
	using SyneLin.Connections.Data;

	/// <summary>
	/// Warning raised while a connection operation is built or its parameters are applied.
	/// </summary>
	public class OperationWarning : INonConformityIssue, INonConformity, IConnectionModelNonconformity
	{
		private string description;

		public OperationWarning()
			: this(null)
		{
		}

		public OperationWarning(string nonConformityDescription)
		{
			NonConformityDescription = nonConformityDescription;
			Severity = NonConformitySeverity.Warning;
		}

		/// <inheritdoc/>
		public string NonConformityDescription { get; set; }

		/// <summary>
		/// Description of the issue; the non-conformity description unless one is set.
		/// </summary>
		public string Description
		{
			get { return description ?? NonConformityDescription; }
			set { description = value; }
		}

		/// <inheritdoc/>
		public string Details { get; set; }

		/// <summary>
		/// Id of the operation the warning belongs to; Int32.MinValue when it belongs to none.
		/// </summary>
		public int OperationId { get; set; }

		/// <summary>
		/// Type of the weld the warning is about.
		/// </summary>
		public WeldTypeCode WeldType { get; set; }

		/// <inheritdoc/>
		public NonConformitySeverity Severity { get; set; }

		/// <inheritdoc/>
		public int SeverityValue
		{
			get { return (int)Severity; }
		}

		/// <inheritdoc/>
		public Guid Purpose
		{
			get { return typeof(OperationWarning).GUID; }
		}

		/// <inheritdoc/>
		public INonConformity GetNonConformity()
		{
			return this;
		}
	}
}
