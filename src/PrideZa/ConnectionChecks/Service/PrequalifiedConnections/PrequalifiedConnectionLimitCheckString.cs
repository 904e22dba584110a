namespace PrideZa.ConnectionChecks.Service.PrequalifiedConnections
{
    /// <summary>
    /// String form of the limit check. Value and Requirement return the stored strings directly,
    /// without calling ToString, so null values pass through unchanged. CheckStatus simply mirrors
    /// IsRequirementFulfilled, which the caller must set.
    /// </summary>
    internal abstract class PrequalifiedConnectionLimitCheckString : PrequalifiedConnectionLimitCheck<string>
    {
        public bool IsRequirementFulfilled { get; set; }

        public override bool CheckStatus => IsRequirementFulfilled;

        public override string Value => ValueObject;

        public override string Requirement => RequirementObject;
    }
}
