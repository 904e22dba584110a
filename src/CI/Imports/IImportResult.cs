// 006 names ImportStatus under CI.Imports; it is the one GALVENO.Imports type.
global using ImportStatus = GALVENO.Imports.ImportStatus;

using System.Collections.Generic;
using GALVENO.Services.NonConformity;

namespace CI.Imports
{
	/// <summary>
	/// Result of importing a model document: its status and the non-conformity issues found.
	/// </summary>
	public interface IImportResult
	{
		GALVENO.Imports.ImportStatus Status { get; }

		IList<INonConformityIssue> NonConformityIssues { get; }
	}
}
