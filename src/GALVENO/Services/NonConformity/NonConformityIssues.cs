using System.Collections.Generic;

namespace GALVENO.Services.NonConformity
{
	/// <summary>The issues collected while checking, in the order they were added.</summary>
	public class NonConformityIssues : INonConformityIssues
	{
		private readonly List<INonConformityIssue> issues = new List<INonConformityIssue>();

		public IList<INonConformityIssue> Issues => issues;

		public void AddNonConformityIssue(INonConformityIssue issue)
		{
			issues.Add(issue);
		}
	}
}
