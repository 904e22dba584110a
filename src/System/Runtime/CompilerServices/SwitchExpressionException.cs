// The exception that newer frameworks throw for a switch expression that matches no arm; net48 has
// none, and the parts throw it by name.
namespace System.Runtime.CompilerServices
{
    public sealed class SwitchExpressionException : InvalidOperationException
    {
        public SwitchExpressionException()
        {
        }

        public SwitchExpressionException(object unmatchedValue)
            : base("Non-exhaustive switch expression failed to match its input. Unmatched value was " + unmatchedValue + ".")
        {
            UnmatchedValue = unmatchedValue;
        }

        public object UnmatchedValue { get; }
    }
}
