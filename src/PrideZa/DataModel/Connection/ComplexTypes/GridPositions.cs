using System.Collections.Immutable;

namespace PrideZa.DataModel.Connection.ComplexTypes
{
    /// <summary>
    /// Nested list
    /// </summary>
    public record GridPositions
    {
        /// <summary>
        /// Nested list
        /// </summary>
        public required ImmutableList<ImmutableList<RepeatedValue>> Values { get; init; }
    }
}
