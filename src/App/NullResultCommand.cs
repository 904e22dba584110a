namespace App
{
    using GALVENO.StartupApp;
    using System.Threading.Tasks;

    /// <Summary>
    /// Command that produces no result
    /// </Summary>
    internal class NullResultCommand : CommandBase<HostedModelerResult>
    {
        #region constructors

        /// <Summary>
        /// NullResultCommand creator
        /// </Summary>
        /// <param name="mainController">instance of a presenter</param>
        internal NullResultCommand(MainViewController mainController) : base(mainController) { }
        #endregion

        #region instance methods
        /// <summary>
        /// The task completes with a null result rather than an object, so callers must check for
        /// null before reading any field.
        /// </summary>
        internal override Task<HostedModelerResult> ExecuteAsync()
        {
            return Task.Factory.StartNew<HostedModelerResult>(() => null);
        }

        public override string GetCmdDescription()
        {
            // An empty description, unlike the import commands, which read theirs from resources.
            return string.Empty;
        }
        #endregion

    }
}
