namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    /// <summary>
    /// Reference to standard for prequalified bolted connection
    /// </summary>
    public class PrequalifiedConnectionReference
    {
        /// <summary>
        /// These constants supply the Standard text for references; they are internal, so only this
        /// assembly fills them in.
        /// </summary>
        internal const string Standard_358_16_358s1_18 = "ANSI/AISC 358-16, ANSI/AISC 358s1-18";
        internal const string Standard_341_16 = "ANSI/AISC 341-16";
        internal const string Standard_360_16 = "ANSI/AISC 360-16";
        internal const string Standard_AWS_D1_8 = "AWS D1.8/D1.8M";

        /// <summary>
        /// Standard
        /// </summary>
        public string Standard { get; set; }

        /// <summary>
        /// Chapter
        /// </summary>
        public string Chapter { get; set; }
    }
}
