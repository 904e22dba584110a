/*
 * Watches child processes and reports their crashes. RegisterProcess wraps each Process in a
 * MonitoredProcess under a fresh Guid and subscribes to its exit event. On exit, the handler drops
 * the monitor and logs, then treats exit codes other than zero and the unhandled-exception code as
 * crashes. For a crash it analyses a dump if possible, builds a ProcessCrashException and awaits
 * IErrorHandler. It then may offer to enable dumps and clean old ones. The dump services are
 * optional; a null one is skipped. Dispose disposes every live monitor and blocks further
 * registration.
 */
using PrideZa.AppErrorHandler.Exceptions;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.Diagnostics;

using Microsoft.Extensions.DependencyInjection;

using System.Collections.Concurrent;
using System.Diagnostics;
using System.IO;
using System.Text;
using System;

namespace PrideZa.AppErrorHandler.ProcessMonitoring;

/// <summary>
/// Default implementation of IProcessMonitorService
/// </summary>
public class ProcessMonitorService : IProcessMonitorService, IDisposable
{
    private readonly IErrorHandler errorHandler;
    private readonly IIdeaLogger logger;
    /// <summary>
    /// The four dump-related services are null when a shorter constructor is used; each method that
    /// uses one checks for null first.
    /// </summary>
    private readonly ICrashDumpStatusService? crashDumpStatusService;
    private readonly ICrashDumpActivationPrompt? crashDumpActivationPrompt;
    private readonly ICrashDumpAnalyzer? crashDumpAnalyzer;
    private readonly ICrashDumpCleanupService? crashDumpCleanupService;
    /// <summary>
    /// Live monitors keyed by their Guid. The concurrent dictionary lets registration, the exit
    /// handler and Dispose add, remove and enumerate entries without a lock.
    /// </summary>
    private readonly ConcurrentDictionary<Guid, MonitoredProcess> monitors = new();
    private bool disposed;

    /// <summary>
    /// Without dump services, analysis yields NoDump, and both the activation prompt and the
    /// cleanup are skipped.
    /// </summary>
    public ProcessMonitorService(IErrorHandler errorHandler, IIdeaLogger logger)
        : this(errorHandler, logger, null, null, null, null)
    {
    }

    /// <summary>
    /// Enables the activation prompt but leaves analysis and cleanup off.
    /// </summary>
    public ProcessMonitorService(IErrorHandler errorHandler, IIdeaLogger logger, 
        ICrashDumpStatusService crashDumpStatusService, ICrashDumpActivationPrompt crashDumpActivationPrompt)
        : this(errorHandler, logger, crashDumpStatusService, crashDumpActivationPrompt, null, null)
    {
    }

    /// <summary>
    /// Only errorHandler and logger are checked; the four dump services are stored as given and may
    /// be null.
    /// </summary>
    public ProcessMonitorService(IErrorHandler errorHandler, IIdeaLogger logger, 
        ICrashDumpStatusService crashDumpStatusService, ICrashDumpActivationPrompt crashDumpActivationPrompt, 
        ICrashDumpAnalyzer crashDumpAnalyzer, ICrashDumpCleanupService crashDumpCleanupService)
    {
        this.errorHandler = errorHandler ?? throw new ArgumentNullException(nameof(errorHandler));
        this.logger = logger ?? throw new ArgumentNullException(nameof(logger));
        this.crashDumpStatusService = crashDumpStatusService;
        this.crashDumpActivationPrompt = crashDumpActivationPrompt;
        this.crashDumpAnalyzer = crashDumpAnalyzer;
        this.crashDumpCleanupService = crashDumpCleanupService;
    }

    /// <inheritdoc />
    public void RegisterProcess(Process process, ProcessMetadata metadata)
    {
        if (disposed) throw new ObjectDisposedException(GetType().FullName);

        if (process == null)
        {
            throw new ArgumentNullException(nameof(process));
        }

        if (metadata == null)
        {
            throw new ArgumentNullException(nameof(metadata));
        }

        // A new Guid per call means registering the same Process twice creates two independent
        // monitors.
        var monitorId = Guid.NewGuid();
        var monitor = new MonitoredProcess(monitorId, process, metadata, logger);

        // The handler is subscribed before monitoring starts, so it is in place for an exit that
        // happens as soon as monitoring begins.
        monitor.ProcessExited += OnProcessExitedAsync;

        // If the add fails, the monitor is disposed before throwing so that it is not left
        // subscribed.
        if (!monitors.TryAdd(monitorId, monitor))
        {
            monitor.Dispose();
            throw new InvalidOperationException("Failed to register process monitor");
        }

        // Monitoring starts only after the entry is in the dictionary, so the exit handler's
        // TryRemove can find it.
        monitor.StartMonitoring();
        logger.LogInformation("Started monitoring process {ApplicationName} (PID: {ProcessId})", metadata.ApplicationName, process.Id);
    }

    /// <summary>
    /// An async void event handler: the raiser does not await it, and the try block below catches
    /// failures in the crash-handling path.
    /// </summary>
    private async void OnProcessExitedAsync(object? sender, ProcessExitEventArgs e)
    {
        // Remove from dictionary
        monitors.TryRemove(e.MonitorId, out var monitor);
        // TryRemove yields null if Dispose has already cleared the entry; the null-conditional
        // call covers that case.
        monitor?.Dispose();

        // These using scopes last until the method ends, across the await, so every log line below
        // carries the child's name, PID and exit code.
        using var d = logger.PushOperation("OnMonitoredProcesExited()");
        logger.LogDebug("Monitored process {ChildApplicationName} with PID {ChildProcessId} has exited with exit code {ExitCode}",
            e.Metadata.ApplicationName, e.ProcessId, e.ExitCode);

        using var props1 = logger.PushProperty("ChildApplicationName", e.Metadata.ApplicationName);
        using var props2 = logger.PushProperty("ChildProcessId", e.ProcessId);
        using var props3 = logger.PushProperty("ExitCode", e.ExitCode);

        // Only handle unexpected exits (non-zero exit code)
        if (e.ExitCode == ErrorMessageHelper.UnhandledExceptionExitCode)
        {
            // The monitored process already reported the issue to the user and exited with code 1.
            // Treat this as a graceful exit to avoid double error reporting to the cloud and the user.
            logger.LogInformation("Monitored process {ChildApplicationName} exited with code 1 (application already reported the problem to the user)", e.Metadata.ApplicationName);
            return;
        }

        // Both early returns skip dump analysis, error reporting, the activation prompt and
        // cleanup.
        if (e.ExitCode == 0)
        {
            logger.LogInformation("Monitored process exited normally");
            return;
        }

        // Every other exit code, including negative ones, counts as a crash from here on.
        logger.LogDebug("Monitored process crash detected");

        // Analyze crash dump before constructing the exception so the
        // enriched fields are available at construction time.
        try 
        {
            // Does not throw: any missing analyzer or analysis failure comes back as NoDump.
            var dumpResult = AnalyzeCrashDumpBestEffort(e);

            // Each property is pushed only when its field is present. A null from the conditional
            // is allowed in a using declaration and disposes nothing.
            using var dumpProps1 = dumpResult.DumpFound
                ? logger.PushProperty("DumpFilePath", dumpResult.DumpFilePath) : null;
            using var dumpProps2 = dumpResult.ExceptionType != null
                ? logger.PushProperty("DumpExceptionType", dumpResult.ExceptionType) : null;
            using var dumpProps3 = dumpResult.ExceptionMessage != null
                ? logger.PushProperty("DumpExceptionMessage", dumpResult.ExceptionMessage) : null;
            using var dumpProps4 = dumpResult.ManagedCallStack != null
                ? logger.PushProperty("DumpCallStack", dumpResult.ManagedCallStack) : null;
            using var dumpProps5 = dumpResult.ClrVersion != null
                ? logger.PushProperty("DumpClrVersion", dumpResult.ClrVersion) : null;
            using var dumpProps6 = dumpResult.FaultingThreadOsId.HasValue
                ? logger.PushProperty("DumpThreadOsId", dumpResult.FaultingThreadOsId) : null;
            using var dumpProps7 = dumpResult.FaultingThreadManagedId != null
                ? logger.PushProperty("DumpThreadManagedId", dumpResult.FaultingThreadManagedId) : null;
            // Formatted as eight upper-case hex digits, for example 255 becomes "0x000000FF".
            using var dumpProps8 = dumpResult.ExceptionHResult.HasValue
                ? logger.PushProperty("DumpExceptionHResult", $"0x{dumpResult.ExceptionHResult.Value:X8}") : null;

            // The full stack is logged when it was extracted; when only the dump file was found,
            // just its path is logged.
            if (dumpResult.CallStackExtracted)
            {
                logger.LogInformation(
                    "Crash dump analysis for {AppName} (PID {ProcessId}): " +
                    "{DumpExceptionType}: {DumpExceptionMessage}\n{DumpCallStack}",
                    e.Metadata.ApplicationName, e.ProcessId,
                    dumpResult.ExceptionType, dumpResult.ExceptionMessage,
                    dumpResult.ManagedCallStack);
            }
            else if (dumpResult.DumpFound)
            {
                logger.LogInformation("Crash dump found at {DumpFilePath} but call stack extraction was not possible", dumpResult.DumpFilePath);
            }

            var exception = new ProcessCrashException(
                FormatCrashMessageForUser(e, dumpResult),
                e.ProcessId,
                e.ExitCode,
                e.Metadata,
                dumpResult.DumpFilePath,
                dumpResult.ExceptionType,
                dumpResult.ExceptionMessage,
                dumpResult.ManagedCallStack);

            // Attach the call stack to Sentry so the error report contains
            // actionable crash information for the support team.
            var errorHandlingParams = BuildErrorHandlingParameters(dumpResult);

            // Awaited so that the prompt and cleanup run only after handling finishes. If this
            // throws, both are skipped and the catch below logs the failure.
            await errorHandler.HandleErrorAsync(logger, exception, "Monitored application has crashed", null, errorHandlingParams);

            // After crash handling, offer to set up crash dump collection
            OfferCrashDumpActivationIfNeeded();

            // Best-effort background cleanup of old dump files so they
            // don't accumulate indefinitely
            CleanupOldDumpsBestEffort();
        }
        catch (Exception ex)
        {
            // Swallows the failure so the async void handler never rethrows to the event raiser.
            logger.LogWarning("Failed to handle a monitored process crash", ex);
        }
    }

    /// <summary>
    /// Analyzes the crash dump using <see cref="ICrashDumpAnalyzer"/> when available,
    /// otherwise returns <see cref="CrashDumpAnalysisResult.NoDump"/>.
    /// </summary>
    private CrashDumpAnalysisResult AnalyzeCrashDumpBestEffort(ProcessExitEventArgs e)
    {
        if (crashDumpAnalyzer == null)
        {
            return CrashDumpAnalysisResult.NoDump;
        }

        try
        {
            return crashDumpAnalyzer.AnalyzeCrashDump(e.ProcessName, e.ProcessId);
        }
        catch (Exception ex)
        {
            logger.LogWarning("Crash dump analysis failed for {AppName}", ex, e.Metadata.ApplicationName);
            return CrashDumpAnalysisResult.NoDump;
        }
    }

    /// <summary>
    /// Builds <see cref="ErrorHandlingParameters"/> that attach the extracted
    /// crash call stack as a Sentry attachment so support teams can see it
    /// in the web portal.
    /// </summary>
    private ErrorHandlingParameters? BuildErrorHandlingParameters(CrashDumpAnalysisResult dumpResult)
    {
        // Without an extracted stack there is nothing to attach.
        if (!dumpResult.CallStackExtracted)
        {
            return null;
        }

        return new ErrorHandlingParameters
        {
            AppendLogAttachments = appender =>
            {
                // Build a plain-text summary of the exception and its call stack
                string summary = FormatCallStackForSentry(dumpResult);
                var bytes = Encoding.UTF8.GetBytes(summary);
                // The stream is not disposed here; it is handed to the appender.
                var stream = new MemoryStream(bytes);

                appender.AppendAttachment("crash_callstack.txt", "text/plain", stream);
            }
        };
    }

    /// <summary>
    /// Produces "Type: Message", a blank line, then the stack. If ExceptionType is null, the
    /// message is left out even when present.
    /// </summary>
    private static string FormatCallStackForSentry(CrashDumpAnalysisResult result)
    {
        var sb = new StringBuilder();
        if (result.ExceptionType != null)
        {
            sb.AppendLine($"{result.ExceptionType}: {result.ExceptionMessage}");
            sb.AppendLine();
        }
        // Appending a null stack adds nothing, so the result may be only the header lines.
        sb.Append(result.ManagedCallStack);
        return sb.ToString();
    }

    /// <summary>
    /// Offers the user the option to enable Windows crash dump collection if the feature
    /// is not yet active on this machine. Does nothing if services are not available.
    /// </summary>
    private void OfferCrashDumpActivationIfNeeded()
    {
        // Both services are needed: one checks and activates, the other asks the user.
        if (crashDumpStatusService == null || crashDumpActivationPrompt == null)
        {
            return;
        }

        try
        {
            if (crashDumpStatusService.IsCrashDumpActive())
            {
                logger.LogDebug("Crash dump collection is already active, skipping activation prompt");
                return;
            }

            logger.LogInformation("Crash dump collection is not active, prompting user to enable it");

            if (!crashDumpActivationPrompt.AskUserToEnableCrashDumps())
            {
                logger.LogInformation("User declined crash dump activation");
                return;
            }

            var result = crashDumpStatusService.ActivateCrashDumps();
            // Only a return value of zero is logged as success; other values are not logged.
            if (result == 0)
            {
                logger.LogInformation("Crash dump collection was successfully activated");
            }
        }
        catch (Exception ex)
        {
            logger.LogWarning("Failed to offer crash dump activation", ex);
        }
    }

    /// <summary>
    /// Triggers a best-effort background cleanup of old dump files so they
    /// don't accumulate indefinitely. Silently does nothing if no cleanup
    /// service is registered.
    /// </summary>
    private void CleanupOldDumpsBestEffort()
    {
        if (crashDumpCleanupService == null)
        {
            return;
        }

        try
        {
            crashDumpCleanupService.CleanupOldDumps();
        }
        catch (Exception ex)
        {
            // Logged at debug with only the message, since cleanup is optional.
            logger.LogDebug("Crash dump cleanup failed: {Error}", ex.Message);
        }
    }

    /// <summary>
    /// Formats a user-friendly crash message, optionally including dump file info.
    /// </summary>
    private string FormatCrashMessageForUser(ProcessExitEventArgs e, CrashDumpAnalysisResult dumpResult)
    {
        // The cast truncates, so a run of 59.9 seconds is reported as 59.
        int runDurationSec = (int)e.RunDuration.TotalSeconds;
        // The uint cast prints negative codes as their 32-bit pattern, for example -1 becomes
        // 0xFFFFFFFF and 3 becomes 0x00000003.
        string exitCodeHex = $"0x{(uint)e.ExitCode:X8}";

        var message = $"The application '{e.Metadata.ApplicationName}' " +
                      $"has failed unexpectedly after running for {runDurationSec} seconds " +
                      $"with exit code {exitCodeHex}.";

        if (dumpResult.DumpFound)
        {
            // The dump path follows a blank line and is added only when a dump was found.
            message += $"\n\nCrash dump saved to: {dumpResult.DumpFilePath}";
        }

        return message;
    }

    /// <inheritdoc />
    public void Dispose()
    {
        // Repeated calls do nothing.
        if (disposed)
        {
            return;
        }

        // The flag is set first, so RegisterProcess rejects new registrations while the monitors
        // are being disposed.
        disposed = true;

        foreach (var monitor in monitors.Values)
        {
            monitor.Dispose();
        }

        // After clearing, an exit handler that runs later finds no entry and disposes nothing.
        monitors.Clear();

        logger.LogDebug("ProcessMonitorService disposed");
    }
}
