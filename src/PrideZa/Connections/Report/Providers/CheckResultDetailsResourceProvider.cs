using System.Globalization;

namespace PrideZa.Connections.Report.Providers
{
    /// <inheritdoc cref="ICheckResultDetailsResourceProvider" />
    public class CheckResultDetailsResourceProvider : ResourceProvider, ICheckResultDetailsResourceProvider
    {
        /// <summary>
        /// Initializes an instance of <see cref="CheckResultDetailsResourceProvider" />
        /// </summary>
        /// <param name="cultureInfo">Default culture setting for the document</param>
        public CheckResultDetailsResourceProvider(CultureInfo cultureInfo) : base(cultureInfo,
            ConModeler.Properties.CheckResultDetails.ResourceManager)
        {
        }
    }
}
