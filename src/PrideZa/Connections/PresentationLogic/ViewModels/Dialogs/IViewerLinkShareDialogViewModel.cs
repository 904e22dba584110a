using System;
using System.Windows.Input;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Dialogs
{
    /// <summary>
    /// View model for viewer link share dialog.
    /// </summary>
    public interface IViewerLinkShareDialogViewModel : IDisposable
    {
        /// <summary>
        /// Indicates whether the email validation failed.
        /// </summary>
        bool EmailValidationFailed { get; }

        /// <summary>
        /// Indicates whether the copy button was clicked.
        /// </summary>
        bool CopyButtonClicked { get; }

        /// <summary>
        /// Gets or sets a value indicating whether the user has opted out of analytics.
        /// </summary>
        bool IsExcludedFromAnalytics { get; set; }

        /// <summary>
        /// Command for copying the link to the clipboard.
        /// </summary>
        ICommand CopyLinkCommand { get; }

        /// <summary>
        /// Command for adding digital item to LORDEREL.
        /// </summary>
        ICommand AddItemCommand { get; }

        /// <summary>
        /// Gets the current loading state of the viewer link generation.
        /// </summary>
        LoadState LoadStatus { get; }

        /// <summary>
        /// Command for opening the link in the viewer.
        /// </summary>
        ICommand OpenInViewerCommand { get; }

        /// <summary>
        /// Command for sending email invitation.
        /// </summary>
        ICommand SendEmailInvitationCommand { get; }
        
        /// <summary>
        /// Gets or sets the shareable link used for opening the viewer.
        /// </summary>
        string ViewerLink { get; set; }
    }

    /// <summary>
    /// Represents load state of viewer item or link.
    /// </summary>
    public enum LoadState
    {
        /// <summary>
        /// Viewer item or link is not being loaded.
        /// </summary>
        Idle,
        /// <summary>
        /// Viewer item or link is being loaded.
        /// </summary>
        Loading,
        /// <summary>
        /// Loading of viewer item or link failed.
        /// </summary>
        Failed,
        /// <summary>
        /// Viewer item or link is loaded.
        /// </summary>
        Loaded,
    }
}
