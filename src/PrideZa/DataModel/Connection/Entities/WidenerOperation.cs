/*
 * Widener operation with no data of its own, so its text form, hash and equality all come from the
 * Operation base, and ToString only wraps the base member list in its own type name.
 */
using PrideZa.DataModel.Connection.Enums;
using PrideZa.DataModel.Materials;
using System;
using System.Diagnostics.CodeAnalysis;

namespace PrideZa.DataModel.Connection.Entities
{
    /// <summary>
    /// Operation to create a widener
    /// </summary>
    public record WidenerOperation : Operation
    {
        /// <summary>
        /// Creates an empty widener operation
        /// </summary>
        public WidenerOperation()
        {
        }

        /// <inheritdoc/>
        public override string ToString()
        {
            System.Text.StringBuilder sb = new();
            _ = sb.Append("WidenerOperation");
            _ = sb.Append(" { ");
            // The space before the closing brace is added only when PrintMembers reports it wrote
            // something, so an empty member list gives "WidenerOperation { }".
            if (PrintMembers(sb))
            {
                _ = sb.Append(' ');
            }
            _ = sb.Append('}');
            return sb.ToString();
        }

        /// <inheritdoc/>
        protected override bool PrintMembers(System.Text.StringBuilder builder)
        {
            // The base result is passed on unchanged so ToString can tell whether any member text
            // was written.
            return base.PrintMembers(builder);
        }

        /// <inheritdoc/>
        public override int GetHashCode()
        {
            return base.GetHashCode();
        }

        /// <inheritdoc/>
        [SuppressMessage("ReSharper", "BaseObjectEqualsIsObjectEquals", Justification = "Stack.")]
        public virtual bool Equals(WidenerOperation? other)
        {
            // Matching EqualityContract keeps a widener from equalling a record of another runtime
            // type that holds the same base data.
            return ReferenceEquals(this, other) || (base.Equals(other) && EqualityContract == other!.EqualityContract);
        }

        /// <summary>
        /// Cloning constructor
        /// </summary>
        /// <param name="original">original object</param>
        [SetsRequiredMembers]
        protected WidenerOperation(WidenerOperation original) : base(original)
        {
        }
    }
}
