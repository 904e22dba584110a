using System;
using System.Collections.Generic;
using System.Diagnostics;
using System.Threading.Tasks;
using PrideZa.AppErrorHandler;
using PrideZa.AppErrorHandler.Exceptions;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.AppErrorHandler.ProcessMonitoring;
using PrideZa.Diagnostics;
using Sentry;
using Xunit;

namespace Tests.ErrorHandler
{
    public class ProcessMonitorServiceTests
    {
        private sealed class Quiet : IIdeaLogger, IDisposable
        {
            public string Name => "test";
            public SentryId Log(LogLevel level, string message, Exception ex = null, params object[] args) => SentryId.Empty;
            public void LogTrace(string message, Exception ex = null, params object[] args) { }
            public void LogTrace(string message, object arg, params object[] args) { }
            public void LogDebug(string message, Exception ex = null, params object[] args) { }
            public void LogDebug(string message, object arg, params object[] args) { }
            public void LogInformation(string message, Exception ex = null, params object[] args) { }
            public void LogInformation(string message, object arg, params object[] args) { }
            public void LogWarning(string message, Exception ex = null, params object[] args) { }
            public void LogWarning(string message, object arg, params object[] args) { }
            public SentryId LogError(string message, Exception ex = null, params object[] args) => SentryId.Empty;
            public void LogError(string message, object arg, params object[] args) { }
            public void LogCritical(string message, Exception ex = null, params object[] args) { }
            public void LogCritical(string message, object arg, params object[] args) { }
            public IDisposable PushProperty(string name, object value) => this;
            public IDisposable PushOperation(string operationName) => this;
            public void Dispose() { }
        }

        // keeps what the monitor reports
        private sealed class Reports : IErrorHandler
        {
            public readonly List<Exception> Handled = new List<Exception>();
            public readonly TaskCompletionSource<bool> First = new TaskCompletionSource<bool>();
            public void Handle(IIdeaLogger logger, Exception exception, string message, object argumentsForFormat = null, ErrorHandlingParameters errorHandlingParameters = null) => throw new NotSupportedException();
            public void HandleError(IIdeaLogger logger, Exception exception, string message, object argumentsForFormat = null, ErrorHandlingParameters errorHandlingParameters = null) => throw new NotSupportedException();
            public Task HandleErrorAsync(IIdeaLogger logger, Exception exception, string message, object argumentsForFormat = null, ErrorHandlingParameters errorHandlingParameters = null)
            {
                lock (Handled) Handled.Add(exception);
                First.TrySetResult(true);
                return Task.CompletedTask;
            }
            public Task HandleExceptionAsync(IIdeaLogger logger, Exception exception, string message, object argumentsForFormat = null, ErrorHandlingParameters errorHandlingParameters = null) => throw new NotSupportedException();
        }

        private static Process Exit(int code) => Process.Start(new ProcessStartInfo("sh", "-c \"sleep 0.3; exit " + code + "\"") { UseShellExecute = false });

        // a child that ends with an unexpected code is reported as a crash; exit 0 (normal) and exit 1
        // (the child reported its own error) are not
        [Fact]
        public async Task OnlyAnUnexpectedExitCodeIsReportedAsACrash()
        {
            var reports = new Reports();
            using (var monitor = new ProcessMonitorService(reports, new Quiet()))
            {
                var children = new[] { Exit(0), Exit(1), Exit(3) };
                foreach (var child in children)
                    monitor.RegisterProcess(child, new ProcessMetadata { ApplicationName = "Child" + child.Id });

                Assert.Same(reports.First.Task, await Task.WhenAny(reports.First.Task, Task.Delay(30000)));
                foreach (var child in children)
                    child.WaitForExit(30000);
                await Task.Delay(1000);

                var crash = Assert.IsType<ProcessCrashException>(Assert.Single(reports.Handled));
                Assert.Equal(3, crash.ExitCode);
                Assert.Equal(children[2].Id, crash.ProcessId);
                // exit code shown as 8 hex digits; no dump analyser: no dump line
                Assert.EndsWith("with exit code 0x00000003.", crash.Message);
                Assert.StartsWith("The application 'Child" + children[2].Id + "' has failed unexpectedly", crash.Message);

                // no new monitors once disposed
                monitor.Dispose();
                Assert.Throws<ObjectDisposedException>(() => monitor.RegisterProcess(children[0], new ProcessMetadata()));
            }
        }
    }
}
