/*
 * Contract for a report plug-in with export and enable flags, a mutable list of report providers
 * and a regenerate flag.
 */
using System.Collections.Generic;
using SyneLin.Common;
using SyneLin.Common.PlugIn;

namespace SyneLin.WsBase.ReportPlugIn;

public interface IReportPlugIn
    {
        bool IsEnabledExport { get; set; }
        /// <summary>
        /// Spelled with a lowercase b, unlike DisabledExportByStudent on IReportEditorVM, so the
        /// two are distinct member names.
        /// </summary>
        bool DisabledExportbyStudent { get; set; }

        bool IsEnabled { get; set; }
        IList<IReportProvider> ListProviders { get; set; }

        bool CanEnterRegenerate { get; set; }
        void RefreshUI();
    }
