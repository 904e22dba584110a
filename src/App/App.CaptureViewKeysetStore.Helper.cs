/*
 * Translates an IImportResult into either a HostedModelerResult or a SynchronizeProjectsResult,
 * branching on the status from ImportStatusProvider. For Failed, the message starts as
 * DefaultImportMessage, is replaced by the import's error text when that is non-null and not equal
 * to string.Empty, and is then overridden by fixed text for four ImportError values. Cancelled has
 * its own outcome, and any other status falls through to a failure result without text. Both
 * methods repeat the same message selection, so a change to one must be mirrored in the other.
 */
using CI.Imports;
using GALVENO.StartupApp.Commands;

namespace App;

internal class ImportResultMapper
{
    /// <summary>
    /// Returns Completed for failures and unhandled statuses, and Completed2 for cancellation.
    /// </summary>
    internal static HostedModelerResult MapImportResult(IImportResult importResult)
    {
        switch (ImportStatusProvider.InvokeOn(importResult))
        {
            case ImportStatus.Failed:
                {
					string text = DefaultImportMessage.Invoke();
					// ImportErrorGetter is called up to three times; the default text survives
					// when it returns null or a value StringEqualityChecker reports equal to
					// string.Empty.
					if (ImportErrorGetter.InvokeOn(importResult) != null && !StringEqualityChecker.InvokeOn(ImportErrorGetter.InvokeOn(importResult), string.Empty))
					{
						text = ImportErrorGetter.InvokeOn(importResult);
					}
					// These cases override the error text: an import with error text "X" and
					// WrongVersion ends with NacelleHolder's text. Other ImportError values keep
					// the text from the previous step.
					switch (DefaultStamp.InvokeOn(importResult))
					{
						case ImportError.WrongLicense:
							text = InstanceHolder55.Invoke();
							break;
						case ImportError.NotActivated:
							text = SingletonHolder047.Invoke();
							break;
						case ImportError.LicenseProblem:
							text = SingletonHolder007.Invoke();
							break;
						case ImportError.WrongVersion:
							text = NacelleHolder.Invoke();
							break;
					}
					HostedModelerResult result = new HostedModelerResult();
					ResultStatusSetter.InvokeOn(result, HostedModelerResult.LoadOutcome.Completed);
					SelfHolder130.InvokeOn(result, text);
					return result;
				}
            // Cancellation sets data explicitly to null and adds no message.
            case ImportStatus.Cancelled:
                {
					HostedModelerResult cancelledResult = new HostedModelerResult();
					ResultDataSetter.InvokeOn(cancelledResult, null);
					ResultStatusSetter.InvokeOn(cancelledResult, HostedModelerResult.LoadOutcome.Completed2);
					return cancelledResult;
				}
        }
        // Reached for every status other than the two handled above; no text is attached.
        HostedModelerResult failedResult = new HostedModelerResult();
		ResultStatusSetter.InvokeOn(failedResult, HostedModelerResult.LoadOutcome.Completed);
		return failedResult;
	}

	/// <summary>
	/// Same steps as MapImportResult, but states come from SyncResultFactory, and each returned
	/// result is given PerformedAction.UpdateIdeaProject through HashAlgorithmSelector.
	/// </summary>
	internal static SynchronizeProjectsResult MapSynchronizeResult(IImportResult importResult)
	{
		switch (ImportStatusProvider.InvokeOn(importResult))
		{
            case ImportStatus.Failed:
                {
					string text = DefaultImportMessage.Invoke();
					if (ImportErrorGetter.InvokeOn(importResult) != null && !StringEqualityChecker.InvokeOn(ImportErrorGetter.InvokeOn(importResult), string.Empty))
					{
						text = ImportErrorGetter.InvokeOn(importResult);
					}
					switch (DefaultStamp.InvokeOn(importResult))
					{
						case ImportError.WrongLicense:
							text = InstanceHolder55.Invoke();
							break;
						case ImportError.NotActivated:
							text = SingletonHolder047.Invoke();
							break;
						case ImportError.LicenseProblem:
							text = SingletonHolder007.Invoke();
							break;
						case ImportError.WrongVersion:
							text = NacelleHolder.Invoke();
							break;
					}
					// Failed state; the selected text goes to SingletonHolder032.
					SynchronizeProjectsResult synchronizeProjectsResult = SyncResultFactory.Invoke(SynchronizeProjectsResult.ActionState.Failed);
					HashAlgorithmSelector.InvokeOn(synchronizeProjectsResult, SynchronizeProjectsResult.PerformedAction.UpdateIdeaProject);
					SingletonHolder032.InvokeOn(synchronizeProjectsResult, text);
					return synchronizeProjectsResult;
				}
            case ImportStatus.Cancelled:
                {
					// Canceled state, with null passed to PooledStamp and no text.
					SynchronizeProjectsResult cancelledResult = SyncResultFactory.Invoke(SynchronizeProjectsResult.ActionState.Canceled);
					PooledStamp.InvokeOn(cancelledResult, null);
					HashAlgorithmSelector.InvokeOn(cancelledResult, SynchronizeProjectsResult.PerformedAction.UpdateIdeaProject);
					return cancelledResult;
				}
        }
        // Fallback for unhandled statuses: Failed with the action set but no text.
        SynchronizeProjectsResult failedResult = SyncResultFactory.Invoke(SynchronizeProjectsResult.ActionState.Failed);
		HashAlgorithmSelector.InvokeOn(failedResult, SynchronizeProjectsResult.PerformedAction.UpdateIdeaProject);
		return failedResult;
	}
}
