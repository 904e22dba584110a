using SyneLin.Prestress.DataContract;

namespace SyneLin.Prestress.DxfSelector
{
    /// <summary>
    /// Data of the tendon DXF selector: the tendon the active selector picked, handed back to the
    /// caller of the dialog.
    /// </summary>
    public class TendonDxfSelectorDAL
    {
        /// <summary>Result of the active selector; null until something is picked.</summary>
        public TendonResultData ActiveSelectorResult { get; set; }
    }
}
