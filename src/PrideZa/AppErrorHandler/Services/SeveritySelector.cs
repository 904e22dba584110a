/*
 * Turns a LogLevel into two things for an error dialog: a localized title string from Resource and
 * a MessageDesigns value. The two methods are independent switches with no shared state, so they
 * can be called in any order.
 */
using PrideZa.AppErrorHandler.Exceptions;
using PrideZa.AppErrorHandler.Interfaces;
using PrideZa.AppErrorHandler.Properties;
using PrideZa.Diagnostics;

namespace PrideZa.AppErrorHandler.Services;
public class SeveritySelector : ISeveritySelector
{
    /// <summary>
    /// Select the message title according to presentationSeverity
    /// </summary>
    public string GetDefaultDialogTitle(LogLevel presentationSeverity)
    {
        switch (presentationSeverity)
        {
            case LogLevel.Error:
                return Resource.Error;
            case LogLevel.Information:
                return Resource.Information;
            case LogLevel.Warning:
                return Resource.Warning;
            // Critical has no title of its own and shows the Error title, as does any level not
            // listed above.
            case LogLevel.Critical:
                return Resource.Error;
            default:
                return Resource.Error;
        }
    }

    /// <summary>
    /// Select the message design according to presentationSeverity
    /// </summary>

    public MessageDesigns GetMessageDesign(LogLevel presentationSeverity)
    {
        switch (presentationSeverity)
        {
            case LogLevel.Error:
                return MessageDesigns.Error;
            // Information keeps its own title but is drawn with the Warning design.
            case LogLevel.Information:
                return MessageDesigns.Warning;
            case LogLevel.Warning:
                return MessageDesigns.Warning;
            case LogLevel.Critical:
                return MessageDesigns.Error;
            // Critical and any unlisted level fall back to the Error design.
            default:
                return MessageDesigns.Error;
        }
    }
}
