using System;
using System.Collections.Generic;
using System.Globalization;
using System.Threading.Tasks;
using System.Windows.Controls;

namespace SyneLin.Common.PlugIn
{
    /// <summary>Source of reports that the report plug-in gathers.</summary>
    public interface IReportProvider
    {
        /// <summary>Whether reporting is on; null when undecided.</summary>
        bool? IsReport { get; set; }

        Task<DocumentIdentifierData> CreateReport(CultureInfo culture, TypeReport type, IEnumerable<ModelItemIdentifier> items);

        /// <summary>Hands the setup control of the report type to the callback.</summary>
        void GetReportSetupControl(TypeReport type, Action<Control> callback);
    }
}
