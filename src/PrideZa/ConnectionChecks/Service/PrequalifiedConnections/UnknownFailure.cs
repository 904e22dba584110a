namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    using global::ConModeler.Properties;

    /// <summary>
    /// Reported when checking stops on an error that no more specific item describes.
    /// </summary>
    internal class UnknownFailure : PrequalifiedConnectionInputCheck
    {
        public override string Description => Resources.ErrorDuringCheckingOfPrequalifiedConnection;
    }
}
