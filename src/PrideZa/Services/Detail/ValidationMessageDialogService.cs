/*
 * Shows detail validation messages in a dialog for three operations and returns a flag to the
 * caller. Each public method chooses which messages to show and what the flag means. The shared
 * ShowMessages groups messages by severity, removes duplicate texts and picks the error, warning
 * or information dialog by the most severe kind present. ShowMessages itself shows nothing for a
 * null or empty sequence.
 */
using System;
using System.Collections.Generic;
using System.Linq;
using System.Windows;
using GALVENO.UI.Common.Dialogs;
using PrideZa.Translation;
using PrideZa.Diagnostics;
using Prism.Services.Dialogs;

namespace PrideZa.Services.Detail
{
    public class ValidationMessageDialogService : IValidationMessageDialogService
    {
        private static readonly IIdeaLogger ideaLogger = IdeaDiagnostics.GetLogger("checkbot.detail.validationmessageService", PrideZa.Diagnostics.LoggerCreationOptions.None);

        private readonly IDialogService dialogService;
        public ValidationMessageDialogService(IDialogService dialogService)
        {
            this.dialogService = dialogService;
        }

        public bool ShowMessagesForCreateMember(IEnumerable<DetailValidationMessage> messages)
        {
            // Show only plane-related issues
            var planeMessages = messages.Where(m => m.IssueType == ValidationIssueType.Plane);
            ShowMessages(planeMessages, Resources.CreateDetail);

            // Returns true when any Plane issue exists, whatever its severity; other messages are
            // neither shown nor counted here.
            return messages.Any(m => m.IssueType == ValidationIssueType.Plane);
        }

        public bool ShowMessagesForExportDetail(IEnumerable<DetailValidationMessage> messages)
        {
            ShowMessages(messages, Resources.ExportDetail);

            // Every message is shown, but only errors and warnings make the result true; info-only
            // input returns false after its dialog.
            return messages.Any(m => m.MessageType == ValidationMessageType.Error || m.MessageType == ValidationMessageType.Warning);
        }

        public bool ShowMessagesForMergeMembers(IEnumerable<DetailValidationMessage> messages)
        {
            ShowMessages(messages, Resources.MergeMembers);

            // The result is true whether or not anything was shown.
            return true;
        }

        private void ShowMessages(IEnumerable<DetailValidationMessage> messages, string title)
        {
            if (messages == null || !messages.Any())
            {
                ideaLogger.LogDebug($"No validation messages to show for '{title}'.");
                return;
            }

            var errors = messages.Where(m => m.MessageType == ValidationMessageType.Error).ToList();
            var warnings = messages.Where(m => m.MessageType == ValidationMessageType.Warning).ToList();
            var infos = messages.Where(m => m.MessageType == ValidationMessageType.Info).ToList();

            // Every message is logged, including duplicates that the dialog text later merges.
            foreach (var error in messages)
            {
                ideaLogger.LogDebug($"[{title}] {error.MessageType}: {error.Message}");
            }

            var sb = new List<string>();

            // Add errors first
            if (errors.Any())
            {
                // Grouping by text collapses repeated messages, such as several identical load
                // warnings, into one bullet; warnings and infos are handled the same way.
                var uniqueErrors = errors.GroupBy(m => m.Message);

                sb.Add("Error:");
                foreach (var group in uniqueErrors)
                {
                    sb.Add($"  • {group.Key}");
                }
            }

            // Add warnings
            if (warnings.Any())
            {
                if (errors.Any())
                {
                    // An empty line separates each severity block from the one before it.
                    sb.Add("");

                }
                var uniqueWarnings = warnings.GroupBy(m => m.Message);

                sb.Add("Warning:");
                foreach (var group in uniqueWarnings)
                {
                    sb.Add($"  • {group.Key}");
                }
            }

            // Add info
            if (infos.Any())
            {
                if (errors.Any() || warnings.Any())
                {
                    sb.Add("");
                }
                var uniqueInfos = infos.GroupBy(m => m.Message);
                sb.Add("Info:");
                foreach (var group in uniqueInfos)
                {
                    sb.Add($"  • {group.Key}");
                }
            }

            // E.g. error 'A' twice and info 'B' give 'Error:', '  • A', an empty line, 'Info:', '
            // • B', shown in an error dialog.
            var message = string.Join(Environment.NewLine, sb);

            // Show the message dialog
            if (errors.Any())
            {
                dialogService.ShowError(message, title, null);
            }
            else if (warnings.Any())
            {
                dialogService.ShowWarning(message, title, MessageBoxButton.OKCancel, null);
            }
            else
            {
                dialogService.ShowInformation(message, title, null);
            }
        }
    }

}
