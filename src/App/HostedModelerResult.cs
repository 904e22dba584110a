/*
 * Carries the outcome of loading a model: the prepared service input, an outcome code, an issue
 * description and the non-conformity issues reported during import.
 */
namespace App
{
    using GALVENO.Services.Common;
    using GALVENO.Services.NonConformity;
    using System.Collections.Generic;

    /// <Summary>
    /// Result of a model loading command
    /// </Summary>
    internal class HostedModelerResult
    {
        internal IServiceInputParam ServiceInputParam { get; set; }

        internal LoadOutcome OpenningResult { get; set; }

        internal string IssueDescription { get; set; }

        internal IList<INonConformityIssue> NonConfEntities { get; set; }

        /// <summary>
        /// In the import commands, Success marks a completed load and Failed a caught exception;
        /// Initial is the zero default.
        /// </summary>
        internal enum LoadOutcome
        {
            Initial = 0,
            Success = 1,
            Warning = 2,
            Error = 3,
            Failed = 4,
            Empty = 5,
            Cancelled = 6,
            Completed = 7,
            Completed2 = 8,
        }
    }
}
