using System;

namespace PrideZa.DataModel.Connection.ComplexTypes
{
    /// <summary>
    /// Obsolete, replacement of ListRepeater&lt;double&gt; -> temporary complex type for list&lt;list&lt;double,int&gt;&gt;
    /// </summary>
    public record struct RepeatedValue
    {
        /// <summary>
        /// Value
        /// </summary>
        public double Value { get; init; }

        /// <summary>
        /// Repeat count
        /// </summary>
        public int RepeatCount { get; init; }
    }
}
