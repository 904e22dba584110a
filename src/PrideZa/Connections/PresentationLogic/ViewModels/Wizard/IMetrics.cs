using System.ComponentModel;
using PrideZa.ConnectionChecks.Service;

namespace PrideZa.Connections.PresentationLogic.ViewModels.Wizard
{
    /// <summary>
    /// Sends wizard usage events; the PropertyChanged handlers can be attached straight to the
    /// events of the view models.
    /// </summary>
    public interface IMetrics
    {
        /// <summary>
        /// Sends the add event.
        /// </summary>
        /// <param name="eventType">Type of the event.</param>
        /// <param name="selectionsCount">The selections count.</param>
        void SendAddEvent(AddConnectionEventType eventType, int selectionsCount);

        /// <summary>
        /// Sends the cross selection event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        void SendCrossSelectionEvent(object sender, PropertyChangedEventArgs e);

        /// <summary>
        /// Sends the design set changed event.
        /// </summary>
        /// <param name="sender">The sender.</param>
        /// <param name="e">The <see cref="PropertyChangedEventArgs"/> instance containing the event data.</param>
        void SendDesignSetChanged(object sender, PropertyChangedEventArgs e);

        /// <summary>
        /// Sends the search box got focus.
        /// </summary>
        void SendSearchBoxGotFocus();
    }
}
